// A plain stand-in for the Unity engine: its value types, resources, input, time and log, only as
// far as src/Controller.cs and the example call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

    public struct Vector2 {

        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3 {

        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color {

        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
    }

    public class Sprite : Object {
    }

    public static class Resources {

        // A sprite is named after its file under the Resources folder beside the program, and is null
        // when there is none. Prefabs are engine assets: a component comes on a fresh GameObject.
        public static T Load<T>(string path) where T : Object {
            if (typeof(T) == typeof(Sprite)) {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
                return File.Exists(file) ? (T)(Object)new Sprite { name = Path.GetFileName(path) } : null;
            }
            return (T)(Object)new GameObject(Path.GetFileName(path)).AddComponent(typeof(T));
        }
    }

    public enum KeyCode {
        Space, Return, Escape,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
        Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
        Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4,
        Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9
    }

    // Fed by the program that plays the engine: the keys pressed and released in this frame, axis
    // values that hold until changed, and the connected controllers' names.
    public static class Input {

        public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static string[] joystickNames = new string[0];

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static string[] GetJoystickNames() => (string[])joystickNames.Clone();
    }

    public static class Time {

        public static float deltaTime;
    }

    public static class Debug {

        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }
    }
}
