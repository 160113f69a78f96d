// Stand-in for the Unity engine (UnityEngine): Application (scene loading through setups the host
// registers, URLs, quitting, paths), Screen, Time, Debug and Input, all set by whoever drives the
// frames.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Scenes here are setup actions registered by name, and LoadLevel marks one as pending inside
    /// a frame or loads it at once outside one. Screen size, systemLanguage and persistentDataPath
    /// can be set here, unlike Unity's read-only ones.
    /// </summary>
    public static class Application
    {
        private static string _persistentDataPath;
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = HostFolder("GAME_DATA_PATH", "game-data");
                }
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        // Host extra: the folder the host's variable names, by default the temp folder's one.
        internal static string HostFolder(string variable, string name)
        {
            var folder = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(folder) ? Path.Combine(Path.GetTempPath(), name) : folder;
        }

        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static string loadedLevelName { get; internal set; } = string.Empty;

        // Host extra.
        public static bool IsQuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action setup)
        {
            Scenes[name] = setup;
        }

        public static void LoadLevel(string name)
        {
            if (!Scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            if (Engine.InFrame)
            {
                Engine.PendingLevel = name;
            }
            else
            {
                Engine.LoadScene(name);
            }
        }

        public static void OpenURL(string url)
        {
            // This only logs, unlike Unity, which opens the URL in the system browser.
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            foreach (var behaviour in Engine.LiveBehaviours())
            {
                Engine.Call(behaviour, "OnApplicationQuit");
            }
            // This sets a flag instead of ending the process as Unity does, and the host reads it
            // through IsQuitRequested.
            IsQuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;

        public static int height { get; set; } = 1280;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; internal set; }

        internal static float unscaledDeltaTime { get; set; }
    }

    public static class Debug
    {
        // Host extra: false silences every message.
        public static bool Enabled { get; set; } = true;

        public static void Log(object message)
        {
            Write("log", message);
        }

        public static void LogWarning(object message)
        {
            Write("warning", message);
        }

        public static void LogError(object message)
        {
            Write("error", message);
        }

        public static void LogException(Exception exception)
        {
            Write("exception", exception);
        }

        private static void Write(string kind, object message)
        {
            if (Enabled)
            {
                Console.Error.WriteLine("[" + kind + "] " + (message ?? "Null"));
            }
        }
    }

    // Down and Up are edges between the state at the start of a frame and the one before it.
    public static class Input
    {
        private static Vector2 _mousePosition;
        private static bool _pressed;
        private static bool _pressedInFrame;
        private static bool _mouseDown;
        private static bool _mouseUp;
        private static readonly HashSet<KeyCode> PressedKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _keysInFrame = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Buttons other than 0 always give false here, unlike Unity, which also reports the
            // right and middle buttons.
            return button == 0 && _mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _mouseUp;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return _keysInFrame.Contains(key);
        }

        // Host extras.
        public static void SetMouse(Vector2 position, bool pressed)
        {
            _mousePosition = position;
            _pressed = pressed;
        }

        public static void PressKey(KeyCode key)
        {
            PressedKeys.Add(key);
        }

        internal static void BeginFrame()
        {
            _mouseDown = _pressed && !_pressedInFrame;
            _mouseUp = !_pressed && _pressedInFrame;
            _pressedInFrame = _pressed;
            _keysInFrame = new HashSet<KeyCode>(PressedKeys);
            PressedKeys.Clear();
        }

        internal static void Reset()
        {
            _mousePosition = Vector2.zero;
            _pressed = _pressedInFrame = _mouseDown = _mouseUp = false;
            PressedKeys.Clear();
            _keysInFrame.Clear();
        }
    }
}
