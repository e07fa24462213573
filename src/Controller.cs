/*
 * Shows live gamepad input on a Unity UI canvas. Start loads dim and light sprite pairs, creates
 * six button images under this object and blanks the three text panels. Update lights or dims
 * those images on joystick button down and up events and records the names of pressed keys. OnGUI
 * lists the connected joysticks, records which of sixteen axes moved, moves the stick marker and
 * prints both recent-input lists. Update and OnGUI share the two text lists and the
 * removeCountTime timer: new input resets the timer, Update advances it, and OnGUI trims the lists
 * once it passes two seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {

    string joystick_Str = "Joystick";

    /// <summary>
    /// Indexes 0 to 3 hold the face buttons, index buttonSize holds the image tied to B, and
    /// buttonSize + 1 holds the one tied to A; the three arrays share this indexing.
    /// </summary>
    Image[] imgButton;
    Sprite[] spriteDim;
    Sprite[] spriteLight;
    /// <summary>
    /// Scale of an unpressed face button; the two extra images use double this value.
    /// </summary>
    float buttonScaleDim;
    float buttonScaleLight;
    Vector2 buttonCenter;
    int buttonOffset;

    /// <summary>
    /// Image index of each face button; btn_no_A takes the default of 0.
    /// </summary>
    int btn_no_A;
    int btn_no_B = 1;
    int btn_no_X = 2;
    int btn_no_Y = 3;

    /// <summary>
    /// Suffix of the KeyCode name that drives each face button, so for example Joystick1Button3
    /// lights A.
    /// </summary>
    string btn_A_str = "Button3";
    string btn_B_str = "Button0";
    string btn_X_str = "Button2";
    string btn_Y_str = "Button1";

    int buttonSize = 4;
    int keyCode;

    /// <summary>
    /// Sixteen slots for input axes named Axis1 to Axis16; OnGUI refills the names and values on
    /// each call.
    /// </summary>
    string[] axisName = new string[16];
    double[] axisValue = new double[16];
    int axisNoTempX;
    int axisNoTempY;
    /// <summary>
    /// Stick marker travel in pixels at full deflection, measured from its rest position (-80,
    /// -40).
    /// </summary>
    int stickOffsetMax = 20;
    int stick0CenterX = -80;
    int stick0CenterY = -40;

    /// <summary>
    /// Newest-first lists of recent axis names and key names, capped at maxTextCount entries.
    /// </summary>
    ArrayList axisText = new ArrayList();
    ArrayList buttonText = new ArrayList();
    int maxTextCount = 5;

    /// <summary>
    /// Seconds since the last new entry; any recorded input resets it, and so does each trim in
    /// OnGUI.
    /// </summary>
    float removeCountTime;

    void Start () {

        // Seed each list with one blank entry so OnGUI's trim, which never removes the last
        // element, always has an index 0 to blank.
        axisText.Insert(0, string.Empty);
        buttonText.Insert(0, string.Empty);
        GameObject.Find("DeviceText").GetComponent<Text>().text = string.Empty;
        GameObject.Find("AxisText").GetComponent<Text>().text = string.Empty;
        GameObject.Find("ButtonText").GetComponent<Text>().text = string.Empty;

        // Button images
        buttonCenter = new Vector2(80, -40);
        buttonOffset = 35;
        buttonScaleDim = 0.5f;
        buttonScaleLight = 0.6f;
        imgButton = new Image[buttonSize + 2];
        spriteDim = new Sprite[buttonSize + 2];
        spriteLight = new Sprite[buttonSize + 2];

        string imageNamePath = "Images/VRbox_btn_";
        for (int i = 0; i < buttonSize; i++)
        {
            // The D sprite of each index goes to spriteDim and the L sprite to spriteLight, e.g.
            // Images/VRbox_btn_2D and Images/VRbox_btn_2L for index 2.
            spriteDim[i] = Resources.Load<Sprite>(imageNamePath + i.ToString() + "D");
            spriteLight[i] = Resources.Load<Sprite>(imageNamePath + i.ToString() + "L");
        }

        spriteDim[buttonSize] = Resources.Load<Sprite>(imageNamePath + "B1D");
        spriteLight[buttonSize] = Resources.Load<Sprite>(imageNamePath + "B1L");
        spriteDim[buttonSize + 1] = Resources.Load<Sprite>(imageNamePath + "B2D");
        spriteLight[buttonSize + 1] = Resources.Load<Sprite>(imageNamePath + "B2L");

        for (int i = 0; i < buttonSize; i++)
        {
            imgButton[i] = Instantiate(Resources.Load<Image>("Prefab/ImgButton"));
            imgButton[i].sprite = spriteDim[i];
            imgButton[i].transform.SetParent(transform);
            // The cross layout after these loops overwrites these grid positions, so only the
            // parent, sprite and scale set here remain.
            imgButton[i].transform.localPosition = new Vector3(buttonCenter.x + ((i + 1) % 2) * 30, buttonCenter.y + ((i - 2) % 2) * 30, 0);
            imgButton[i].transform.localScale = new Vector3(buttonScaleDim, buttonScaleDim, 0);
        }

        // Two larger extra images at double scale, placed left of the stick marker; they light
        // together with B and A respectively.
        imgButton[buttonSize] = Instantiate(Resources.Load<Image>("Prefab/ImgButton"));
        imgButton[buttonSize].sprite = spriteDim[buttonSize];
        imgButton[buttonSize].transform.SetParent(transform);
        imgButton[buttonSize].transform.localPosition = new Vector3(-155, -40, 0);
        imgButton[buttonSize].transform.localScale = new Vector3(buttonScaleDim * 2, buttonScaleDim * 2, 0);

        imgButton[buttonSize + 1] = Instantiate(Resources.Load<Image>("Prefab/ImgButton"));
        imgButton[buttonSize + 1].sprite = spriteDim[buttonSize + 1];
        imgButton[buttonSize + 1].transform.SetParent(transform);
        imgButton[buttonSize + 1].transform.localPosition = new Vector3(-200, -40, 0);
        imgButton[buttonSize + 1].transform.localScale = new Vector3(buttonScaleDim * 2, buttonScaleDim * 2, 0);

        // center buttons
        imgButton[btn_no_A].transform.localPosition = new Vector3(buttonCenter.x, buttonCenter.y + buttonOffset, 0);
        imgButton[btn_no_B].transform.localPosition = new Vector3(buttonCenter.x, buttonCenter.y - buttonOffset, 0);
        imgButton[btn_no_X].transform.localPosition = new Vector3(buttonCenter.x - buttonOffset, buttonCenter.y, 0);
        imgButton[btn_no_Y].transform.localPosition = new Vector3(buttonCenter.x + buttonOffset, buttonCenter.y, 0);

    }

    void Update () {

        // Polls every KeyCode each frame; a press can match both a generic JoystickButtonN code
        // and a numbered one such as Joystick1ButtonN, which just applies the same highlight
        // twice.
        foreach (KeyCode keycode in Enum.GetValues(typeof(KeyCode))) {
           
            // For Buttons
            if (Input.GetKeyDown(keycode))
            {
                if (keycode.ToString().StartsWith(joystick_Str))
                {
                    // Matching is by name suffix, so the same face button lights for a press on
                    // any joystick number.
                    if (keycode.ToString().EndsWith(btn_A_str))     // A
                    {
                        imgButton[btn_no_A].sprite = spriteLight[btn_no_A];
                        imgButton[btn_no_A].transform.localScale = new Vector3(buttonScaleLight, buttonScaleLight, 0);

                        // Pressing A also lights the extra image at index buttonSize + 1, just as
                        // B lights the one at buttonSize.
                        imgButton[buttonSize + 1].sprite = spriteLight[buttonSize + 1];
                        imgButton[buttonSize + 1].transform.localScale = new Vector3(buttonScaleLight * 2, buttonScaleLight * 2, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_B_str))     // B
                    {
                        imgButton[btn_no_B].sprite = spriteLight[btn_no_B];
                        imgButton[btn_no_B].transform.localScale = new Vector3(buttonScaleLight, buttonScaleLight, 0);

                        imgButton[buttonSize].sprite = spriteLight[buttonSize];
                        imgButton[buttonSize].transform.localScale = new Vector3(buttonScaleLight * 2, buttonScaleLight * 2, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_X_str))     // X
                    {
                        imgButton[btn_no_X].sprite = spriteLight[btn_no_X];
                        imgButton[btn_no_X].transform.localScale = new Vector3(buttonScaleLight, buttonScaleLight, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_Y_str))     // Y
                    {
                        imgButton[btn_no_Y].sprite = spriteLight[btn_no_Y];
                        imgButton[btn_no_Y].transform.localScale = new Vector3(buttonScaleLight, buttonScaleLight, 0);
                    }
                }
            }

            // For Buttons
            if (Input.GetKeyUp(keycode))
            {
                // Mirrors the press branch: on release the same images get back their dim sprite
                // and scale.
                if (keycode.ToString().StartsWith(joystick_Str))
                {
                    if (keycode.ToString().EndsWith(btn_A_str))     // A
                    {
                        imgButton[btn_no_A].sprite = spriteDim[btn_no_A];
                        imgButton[btn_no_A].transform.localScale = new Vector3(buttonScaleDim, buttonScaleDim, 0);

                        imgButton[buttonSize + 1].sprite = spriteDim[buttonSize + 1];
                        imgButton[buttonSize + 1].transform.localScale = new Vector3(buttonScaleDim * 2, buttonScaleDim * 2, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_B_str))     // B
                    {
                        imgButton[btn_no_B].sprite = spriteDim[btn_no_B];
                        imgButton[btn_no_B].transform.localScale = new Vector3(buttonScaleDim, buttonScaleDim, 0);

                        imgButton[buttonSize].sprite = spriteDim[buttonSize];
                        imgButton[buttonSize].transform.localScale = new Vector3(buttonScaleDim * 2, buttonScaleDim * 2, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_X_str))     // X
                    {
                        imgButton[btn_no_X].sprite = spriteDim[btn_no_X];
                        imgButton[btn_no_X].transform.localScale = new Vector3(buttonScaleDim, buttonScaleDim, 0);
                    }

                    if (keycode.ToString().EndsWith(btn_Y_str))     // Y
                    {
                        imgButton[btn_no_Y].sprite = spriteDim[btn_no_Y];
                        imgButton[btn_no_Y].transform.localScale = new Vector3(buttonScaleDim, buttonScaleDim, 0);
                    }
                }
            }

        }

        // Save the text of the pressed button to a list
        foreach (KeyCode keycode in Enum.GetValues(typeof(KeyCode))) {
            if (Input.GetKeyDown(keycode)) {
                // Skips key codes whose names begin with JoystickB, the generic JoystickButtonN
                // codes, so numbered codes such as Joystick1Button0 and keyboard keys are listed.
                if (!keycode.ToString().StartsWith("JoystickB")) {
                    buttonText.Insert(0, keycode.ToString());
                    // Once the list exceeds five entries, the oldest one is dropped from the end.
                    if (buttonText.Count > maxTextCount) {
                        buttonText.RemoveAt(buttonText.Count - 1);
                    }
                    removeCountTime = 0f;
                }
                Debug.Log("Hi:" + keycode.ToString());
            }
        }

        // Advanced here once per frame; OnGUI compares it with two seconds.
        removeCountTime += Time.deltaTime;

    }

    void OnGUI() {

        string deviceText = string.Empty;

        // For Controller
        string[] deviceNameArray = Input.GetJoystickNames();
        // OnGUI runs once per GUI event, so the axis sampling below can run more than once per
        // frame. The fade timer advances once per frame, in Update.
        // Once two seconds pass with no new entry, the oldest entry of each list goes. The final
        // one is blanked rather than removed.
        if (removeCountTime > 2) {
            Debug.Log("remove Count time: " + removeCountTime);
            Debug.Log("axisText.Count: " + axisText.Count);
            if (axisText.Count <= 1) {
                axisText[0] = string.Empty;
            } else {
                axisText.RemoveAt(axisText.Count - 1);
            }
            if (buttonText.Count <= 1) {
                buttonText[0] = string.Empty;
            } else {
                buttonText.RemoveAt(buttonText.Count - 1);
            }
            removeCountTime = 0f;
        }

        // Each slot becomes a numbered line such as "1) name"; the code treats an empty name as a
        // disconnected slot and replaces it.
        if (deviceNameArray.Length > 0)
        {
            for (int i = 0; i < deviceNameArray.Length; i++)
            {
                if (deviceNameArray[i] == string.Empty)
                {
                    deviceNameArray[i] = "**Disconnected**";
                }
                deviceText = deviceText + (i + 1).ToString() + ") " + deviceNameArray[i] + "\n";
            }
        }
        else
        {
            deviceText = "No Controller Connected";
        }

        GameObject.Find("DeviceText").GetComponent<Text>().text = deviceText;

        for (int i = 0;i < axisName.Length;i++)
        {
            axisName[i] = "Axis" + (i + 1).ToString();
            // Rounds to three decimals and treats readings within ±0.02 as rest, so 0.015 is
            // ignored while -0.3 pushes the axis name.
            axisValue[i] = Math.Round(Input.GetAxis(axisName[i]), 3);
            if (axisValue[i] > 0.02 || axisValue[i] < -0.02) {
                // A held axis is pushed again on every OnGUI call, so the list can fill with the
                // same name, and each push resets the fade timer.
                axisText.Insert(0, axisName[i]);
                if (axisText.Count > maxTextCount) {
                    axisText.RemoveAt(axisText.Count - 1);
                }
                removeCountTime = 0f;
            }
        }

        // Rebuilds the panel text newest first, one entry per line.
        if (axisText.Count > 0)
        {
            string text = string.Empty;
            for (int i = 0; i < axisText.Count; i++) {

                text = text + axisText[i] + "\n";
            }
            GameObject.Find("AxisText").GetComponent<Text>().text = text;
        }

        if (buttonText.Count > 0) {
            string text = string.Empty;
            for (int i = 0; i < buttonText.Count; i++) {
                text = text + buttonText[i] + "\n";
            }
            GameObject.Find("ButtonText").GetComponent<Text>().text = text;
        }

        // For Axis(Stick) or Button(CrossKey)
        for (int i = 0; i < axisName.Length; i++)
        {
            // Stick
            if (i == 0 || i == 1)
            {
                // Only axes 1 and 2 (indexes 0 and 1) drive the stick marker, and the two
                // iterations do the same work.
                axisNoTempX = 0; axisNoTempY = 1;

                GameObject imgStick = GameObject.Find("Stick");

                if ((axisValue[axisNoTempX] < 0.02f) && (axisValue[axisNoTempX] > -0.02f)) {
                    // The true argument includes inactive children, so a hidden label keeps its
                    // index and can be shown again; child 0 shows the X value and child 1 the Y
                    // value.
                    imgStick.GetComponentsInChildren<Button>(true)[0].gameObject.SetActive(false);
                }
                else {
                    imgStick.GetComponentsInChildren<Button>(true)[0].gameObject.SetActive(true);
                    imgStick.GetComponentsInChildren<Button>(true)[0].GetComponentInChildren<Text>().text = axisValue[axisNoTempX].ToString();
                    // Green marks a positive reading, yellow a negative one.
                    if (axisValue[axisNoTempX] > 0) {
                        imgStick.GetComponentsInChildren<Button>(true)[0].GetComponent<Image>().color = Color.green;
                    } else {
                        imgStick.GetComponentsInChildren<Button>(true)[0].GetComponent<Image>().color = Color.yellow;
                    }
                }
                if ((axisValue[axisNoTempY] < 0.02f) && (axisValue[axisNoTempY] > -0.02f)) {
                    imgStick.GetComponentsInChildren<Button>(true)[1].gameObject.SetActive(false);
                }
                else {
                    imgStick.GetComponentsInChildren<Button>(true)[1].gameObject.SetActive(true);
                    imgStick.GetComponentsInChildren<Button>(true)[1].GetComponentInChildren<Text>().text = axisValue[axisNoTempY].ToString();
                    if (axisValue[axisNoTempY] > 0) {
                        imgStick.GetComponentsInChildren<Button>(true)[1].GetComponent<Image>().color = Color.green;
                    } else {
                        imgStick.GetComponentsInChildren<Button>(true)[1].GetComponent<Image>().color = Color.yellow;
                    }
                }
                // Offsets are the axis value times stickOffsetMax, truncated toward zero, with Y
                // negated: X 0.5 and Y 0.5 give (-80 + 10, -40 - 10) = (-70, -50).
                imgStick.transform.localPosition =
                    new Vector3(stick0CenterX + (int)(axisValue[axisNoTempX] * stickOffsetMax), stick0CenterY + (int)(-axisValue[axisNoTempY] * stickOffsetMax), 0);
            }

        }

    }

}
