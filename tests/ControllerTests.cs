/*
 * Drives the example's Scene through typed frames and compares whole lines of the screen it
 * returns, covering the button pictures, the recent key and axis lists, the device list and the
 * stick.
 */
using Xunit;

// Each test plays frames of typed input through the example's scene and reads the screen it shows.
public class ControllerTests {

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a fresh Scene and
    /// freshly cleared Input.
    /// </summary>
    readonly Scene scene = new Scene();

    string[] Frame(string line) {
        // Splitting on '\n' lets Assert.Contains match one whole screen line.
        return scene.Frame(line).Split('\n');
    }

    [Fact]
    public void StartShowsSixDimPicturesAndBlankTexts() {
        // The first nine lines are the three texts and the six pictures; the stick lines follow
        // and are not checked here.
        string[] screen = scene.Screen().Split('\n');
        Assert.Equal(new[] {
            "DeviceText: ",
            "AxisText: ",
            "ButtonText: ",
            "A: VRbox_btn_0D scale 0.5 at (80,-5)",
            "B: VRbox_btn_1D scale 0.5 at (80,-75)",
            "X: VRbox_btn_2D scale 0.5 at (45,-40)",
            "Y: VRbox_btn_3D scale 0.5 at (115,-40)",
            "B1: VRbox_btn_B1D scale 1 at (-155,-40)",
            "B2: VRbox_btn_B2D scale 1 at (-200,-40)" }, screen[..9]);
    }

    [Fact]
    public void HeldFaceButtonLightsItsPicturesUntilReleased() {
        // Pressing Joystick1Button3 lights A and B2, face pictures going from scale 0.5 to 0.6 and
        // B2 from 1 to 1.2.
        string[] screen = Frame("+Joystick1Button3");
        Assert.Contains("A: VRbox_btn_0L scale 0.6 at (80,-5)", screen);
        Assert.Contains("B2: VRbox_btn_B2L scale 1.2 at (-200,-40)", screen);
        // A release and a press in the same frame: A and B2 go dark while B and B1 light.
        screen = Frame("-Joystick1Button3 +Joystick1Button0");
        Assert.Contains("A: VRbox_btn_0D scale 0.5 at (80,-5)", screen);
        Assert.Contains("B2: VRbox_btn_B2D scale 1 at (-200,-40)", screen);
        Assert.Contains("B: VRbox_btn_1L scale 0.6 at (80,-75)", screen);
        Assert.Contains("B1: VRbox_btn_B1L scale 1.2 at (-155,-40)", screen);
        screen = Frame("-Joystick1Button0");
        Assert.Contains("B: VRbox_btn_1D scale 0.5 at (80,-75)", screen);
        Assert.Contains("B1: VRbox_btn_B1D scale 1 at (-155,-40)", screen);
    }

    [Fact]
    public void XAndYLightOnlyTheirOwnPictureFromAnyJoystick() {
        // Space is pressed too, yet the expected screen leaves A, B, B1 and B2 dark.
        string[] screen = Frame("+JoystickButton2 +Joystick2Button1 +Space");
        Assert.Contains("X: VRbox_btn_2L scale 0.6 at (45,-40)", screen);
        Assert.Contains("Y: VRbox_btn_3L scale 0.6 at (115,-40)", screen);
        Assert.Contains("A: VRbox_btn_0D scale 0.5 at (80,-5)", screen);
        Assert.Contains("B: VRbox_btn_1D scale 0.5 at (80,-75)", screen);
        Assert.Contains("B1: VRbox_btn_B1D scale 1 at (-155,-40)", screen);
        Assert.Contains("B2: VRbox_btn_B2D scale 1 at (-200,-40)", screen);
        screen = Frame("-JoystickButton2 -Joystick2Button1");
        Assert.Contains("X: VRbox_btn_2D scale 0.5 at (45,-40)", screen);
        Assert.Contains("Y: VRbox_btn_3D scale 0.5 at (115,-40)", screen);
    }

    [Fact]
    public void RecentKeysNewestFirstAtMostFiveOldestFadingAfterTwoIdleSeconds() {
        // Seven presses at 0.1 s per frame; the expected list below holds five names and leaves
        // out Space and JoystickButton3.
        foreach (string key in new[] { "Space", "Return", "Escape", "JoystickButton3", "Joystick1Button0", "Joystick2Button1", "Joystick1Button9" }) {
            Frame("+" + key);
        }
        Assert.Contains("ButtonText: Joystick1Button9 | Joystick2Button1 | Joystick1Button0 | Escape | Return | ", Frame("dt=1.5"));
        // Idle frames of 1.5 s and then 0.5 s make two seconds, after which the oldest entry,
        // Return, is gone.
        Assert.Contains("ButtonText: Joystick1Button9 | Joystick2Button1 | Joystick1Button0 | Escape | ", Frame("dt=0.5"));
    }

    [Fact]
    public void FadedListEndsBlankAndTakesNewKeys() {
        Frame("+Space");
        Frame("dt=2.1");
        Frame("dt=2.1");
        // Three idle frames of 2.1 s leave ButtonText as one blank line.
        Assert.Contains("ButtonText:  | ", Frame("dt=2.1"));
        // A new key goes in front of that blank line.
        Assert.Contains("ButtonText: Return |  | ", Frame("+Return"));
    }

    [Fact]
    public void DevicesAreNumberedAndAnEmptyNameIsDisconnected() {
        // Names are numbered from 1, and the empty second name shows as disconnected.
        Assert.Contains("DeviceText: 1) Pad One | 2) **Disconnected** | ", Frame("pads=Pad One,"));
        // No names at all gives this single message without separators.
        Assert.Contains("DeviceText: No Controller Connected", Frame("pads="));
    }

    [Fact]
    public void MovedAxesNewestFirstAtMostFiveFadingLikewise() {
        // Axis3 at -0.5 is expected in the list, Axis7 at 0.02 is not.
        Assert.Contains("AxisText: Axis3 |  | ", Frame("Axis3=-0.5 Axis7=0.02"));
        // Axis16 at 0.03 is listed, and returning Axis3 to 0 does not remove it.
        Assert.Contains("AxisText: Axis16 | Axis3 |  | ", Frame("Axis3=0 Axis16=0.03"));
        // Five new axes push Axis16 and Axis3 out, newest first.
        Assert.Contains("AxisText: Axis6 | Axis5 | Axis4 | Axis2 | Axis1 | ", Frame("Axis16=0 Axis1=1 Axis2=1 Axis4=1 Axis5=1 Axis6=1"));
        // After 2.1 idle seconds only the oldest entry, Axis1, is dropped.
        Assert.Contains("AxisText: Axis6 | Axis5 | Axis4 | Axis2 | ", Frame("Axis1=0 Axis2=0 Axis4=0 Axis5=0 Axis6=0 dt=2.1"));
    }

    [Fact]
    public void StickMovesWithAxis1And2AndLabelsShowTheirValues() {
        // With Axis1 and Axis2 at 0.5 the stick sits at (-70,-50) and both labels show 0.5 in
        // green.
        string[] screen = Frame("Axis1=0.5 Axis2=0.5");
        Assert.Contains("Stick at (-70,-50)", screen);
        Assert.Contains("X label: 0.5 green", screen);
        Assert.Contains("Y label: 0.5 green", screen);
        screen = Frame("Axis1=-0.25 Axis2=0.01");
        Assert.Contains("Stick at (-85,-40)", screen);
        Assert.Contains("X label: -0.25 yellow", screen);
        // At Axis2=0.01 the Y label is expected hidden while the X label at -0.25 shows yellow.
        Assert.Contains("Y label: hidden", screen);
    }
}
