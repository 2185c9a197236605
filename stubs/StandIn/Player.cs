// Stand-in for Unity's player loop and input: frames, typed commands as taps, and the screen as text (Unity is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace StandIn
{
    /// <summary>
    /// Runs frames on the simulated clock, turns typed commands into calls and clicks, and describes what is on screen.
    /// </summary>
    public static class Player
    {
        private const int MaxSettleFrames = 200;
        private const float WaitStep = 0.1f;
        private const float MaxPressure = 4f;

        /// <summary>GameObjects searched first by Execute (for example the foreground window); may be null.</summary>
        public static Func<IEnumerable<GameObject>> SearchFirst;

        /// <summary>The roots whose controls take taps, in printed order (a shown popup blocks what lies under it); null: every live object.</summary>
        public static Func<IEnumerable<GameObject>> Clickable;

        /// <summary>Set by Application.Quit().</summary>
        public static bool IsQuitting { get; internal set; }

        /// <summary>Errors and exceptions logged (Debug.LogError*, Debug.LogException, exceptions caught in messages and coroutines).</summary>
        public static IReadOnlyList<string> Errors
        {
            get { return Engine.s_errors; }
        }

        /// <summary>Destroys every object and clears all engine state, the clock, the quit flag and the errors.</summary>
        public static void Reset()
        {
            Engine.Reset();
            IsQuitting = false;
        }

        /// <summary>One frame: clock, pending Starts, Update, coroutines, Invokes, LateUpdate, then deferred destroys.</summary>
        public static void Frame(float _dt)
        {
            Engine.RunFrame(_dt);
        }

        /// <summary>Runs frames with no time passing until a whole frame does nothing.</summary>
        public static void Settle()
        {
            for (int i = 0; i < MaxSettleFrames; i++)
            {
                if (!Engine.RunFrame(0f))
                {
                    return;
                }
            }
            Console.Error.WriteLine("Player.Settle: still busy after " + MaxSettleFrames + " frames");
        }

        /// <summary>Lets the given seconds pass in frames of 0.1 s, then settles.</summary>
        public static void Wait(float _seconds)
        {
            double remaining = _seconds;
            while (remaining > 1e-6)
            {
                float step = (float)Math.Min(WaitStep, remaining);
                Engine.RunFrame(step);
                remaining -= step;
            }
            Settle();
        }

        //-----------------------------------------------------------------------------

        /// <summary>Settles, prints the screen, then runs each input line as a command and prints the screen again.</summary>
        public static void Run(TextReader _input, TextWriter _output, Action<TextWriter> _printScreen)
        {
            Settle();
            if (IsQuitting)
            {
                return;
            }
            _printScreen(_output);
            string line;
            while ((line = _input.ReadLine()) != null)
            {
                _output.WriteLine("> " + line);
                if (!Execute(line, _output) || IsQuitting)
                {
                    return;
                }
                _printScreen(_output);
            }
        }

        /// <summary>Runs one command: "Type.Method [args]", "click Name [N]", "slide Name V", "touch P", "wait N" or "quit"; false when the run should end.</summary>
        public static bool Execute(string _line, TextWriter _output)
        {
            List<string> tokens = Tokenize(_line ?? "");
            if (tokens.Count == 0)
            {
                return !IsQuitting;
            }
            string command = tokens[0];
            if (command == "quit")
            {
                return false;
            }
            if (command == "wait")
            {
                float seconds;
                if (tokens.Count == 2 && float.TryParse(tokens[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    Wait(seconds);
                }
                else
                {
                    _output.WriteLine("Usage: wait SECONDS");
                }
                return !IsQuitting;
            }
            if (command == "click")
            {
                Click(tokens.GetRange(1, tokens.Count - 1), _output);
            }
            else if (command == "slide")
            {
                Slide(tokens.GetRange(1, tokens.Count - 1), _output);
            }
            else if (command == "touch")
            {
                PlaceFinger(tokens.GetRange(1, tokens.Count - 1), _output);
            }
            else if (command.Contains("."))
            {
                int dot = command.LastIndexOf('.');
                CallMethod(command.Substring(0, dot), command.Substring(dot + 1), tokens.GetRange(1, tokens.Count - 1), _output);
            }
            else
            {
                _output.WriteLine("Unknown command: " + command);
            }
            Settle();
            return !IsQuitting;
        }

        /// <summary>
        /// Prints, depth first over the active hierarchy, "name: text" for each enabled text, "[name]" for each enabled button,
        /// "[name] (on|off)" for a toggle, "name (slider: value)" for a slider, "name (animator: State)" for an animator in a state,
        /// and the labels and "[buttons]" its OnGUI drew in the last pass.
        /// </summary>
        public static void Describe(GameObject _root, TextWriter _output, string _indent)
        {
            if (!_root || !_root.activeInHierarchy)
            {
                return;
            }
            TMP_Text tmpText = _root.GetComponent<TMP_Text>();
            Text text = _root.GetComponent<Text>();
            if ((object)tmpText != null && tmpText.enabled)
            {
                _output.WriteLine(_indent + _root.name + ": " + OneLine(tmpText.text));
            }
            else if ((object)text != null && text.enabled)
            {
                _output.WriteLine(_indent + _root.name + ": " + OneLine(text.text));
            }
            Button button = _root.GetComponent<Button>();
            if ((object)button != null && button.enabled)
            {
                _output.WriteLine(_indent + "[" + _root.name + "]" + (button.interactable ? "" : " (disabled)"));
            }
            Toggle toggle = _root.GetComponent<Toggle>();
            if ((object)toggle != null && toggle.enabled)
            {
                _output.WriteLine(_indent + "[" + _root.name + "] (" + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : ", disabled") + ")");
            }
            Slider slider = _root.GetComponent<Slider>();
            if ((object)slider != null && slider.enabled)
            {
                _output.WriteLine(_indent + _root.name + " (slider: " + slider.value.ToString(CultureInfo.InvariantCulture) + (slider.interactable ? "" : ", disabled") + ")");
            }
            Animator animator = _root.GetComponent<Animator>();
            if ((object)animator != null && animator.enabled && animator.CurrentStateName != null)
            {
                _output.WriteLine(_indent + _root.name + " (animator: " + animator.CurrentStateName + ")");
            }
            foreach (KeyValuePair<GameObject, string> drawn in GUI.s_drawn)
            {
                if (ReferenceEquals(drawn.Key, _root))
                {
                    _output.WriteLine(_indent + OneLine(drawn.Value));
                }
            }
            foreach (Transform child in _root.m_transform.m_children.ToArray())
            {
                Describe(child.m_gameObject, _output, _indent);
            }
        }

        //-----------------------------------------------------------------------------

        private static string OneLine(string _text)
        {
            return (_text ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        // Splits on spaces; a double-quoted part may hold spaces.
        private static List<string> Tokenize(string _line)
        {
            List<string> tokens = new List<string>();
            StringBuilder current = null;
            bool quoted = false;
            foreach (char c in _line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    current = current ?? new StringBuilder();
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (current != null)
                    {
                        tokens.Add(current.ToString());
                        current = null;
                    }
                }
                else
                {
                    current = (current ?? new StringBuilder()).Append(c);
                }
            }
            if (current != null)
            {
                tokens.Add(current.ToString());
            }
            return tokens;
        }

        // Components of the SearchFirst hierarchies, then of every live active GameObject.
        private static IEnumerable<Component> Candidates()
        {
            IEnumerable<GameObject> roots = SearchFirst == null ? null : SearchFirst();
            if (roots != null)
            {
                foreach (GameObject root in roots)
                {
                    if (root && root.activeInHierarchy)
                    {
                        foreach (Component component in root.GetComponentsInChildren<Component>())
                        {
                            yield return component;
                        }
                    }
                }
            }
            foreach (GameObject gameObject in Engine.LiveGameObjects())
            {
                foreach (Component component in gameObject.m_components.ToArray())
                {
                    yield return component;
                }
            }
        }

        private static bool TypeMatches(Type _type, string _name)
        {
            for (Type type = _type; type != null; type = type.BaseType)
            {
                if (type.Name == _name)
                {
                    return true;
                }
            }
            return false;
        }

        private static void CallMethod(string _typeName, string _methodName, List<string> _args, TextWriter _output)
        {
            bool typeFound = false;
            string parseError = null;
            foreach (Component component in Candidates())
            {
                if (component.m_destroyed || !TypeMatches(component.GetType(), _typeName))
                {
                    continue;
                }
                typeFound = true;
                List<MethodInfo> methods = new List<MethodInfo>();
                foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (method.Name == _methodName && !method.ContainsGenericParameters)
                    {
                        methods.Add(method);
                    }
                }
                methods.Sort((a, b) => (a.GetParameters().Length == _args.Count ? 0 : 1) - (b.GetParameters().Length == _args.Count ? 0 : 1));
                foreach (MethodInfo method in methods)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    int required = Array.FindAll(parameters, parameter => !parameter.IsOptional).Length;
                    if (_args.Count < required || _args.Count > parameters.Length)
                    {
                        continue;
                    }
                    object[] values = new object[parameters.Length];
                    string error = null;
                    for (int i = 0; i < parameters.Length && error == null; i++)
                    {
                        values[i] = i < _args.Count ? ParseArgument(_args[i], parameters[i].ParameterType, out error) : Type.Missing;
                    }
                    if (error != null)
                    {
                        parseError = parseError ?? error;
                        continue;
                    }
                    try
                    {
                        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, CultureInfo.InvariantCulture);
                    }
                    catch (Exception exception)
                    {
                        _output.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
                        Debug.LogException(exception);
                    }
                    return;
                }
            }
            if (!typeFound)
            {
                _output.WriteLine("Unknown type: " + _typeName);
            }
            else if (parseError != null)
            {
                _output.WriteLine(parseError);
            }
            else
            {
                _output.WriteLine("Unknown method: " + _typeName + "." + _methodName + " with " + _args.Count + " argument(s)");
            }
        }

        // Enum names, numbers, bools, strings, asset names for a ScriptableObject type, and null for a reference type.
        private static object ParseArgument(string _text, Type _type, out string _error)
        {
            _error = null;
            try
            {
                if (_text == "null" && !_type.IsValueType)
                {
                    return null;
                }
                if (typeof(ScriptableObject).IsAssignableFrom(_type))
                {
                    ScriptableObject asset = Assets.Exists(_text) ? Assets.Load(_text) : null;
                    if (_type.IsInstanceOfType(asset))
                    {
                        return asset;
                    }
                    _error = (object)asset == null ? "Unknown asset: " + _text : "Asset '" + _text + "' is a " + asset.GetType().Name + ", not a " + _type.Name;
                    return null;
                }
                if (_type == typeof(string))
                {
                    return _text;
                }
                if (_type.IsEnum)
                {
                    return Enum.Parse(_type, _text, true);
                }
                if (_type == typeof(bool))
                {
                    return bool.Parse(_text);
                }
                if (_type == typeof(float) || _type == typeof(double) || _type == typeof(decimal))
                {
                    return System.Convert.ChangeType(double.Parse(_text, NumberStyles.Float, CultureInfo.InvariantCulture), _type, CultureInfo.InvariantCulture);
                }
                if (_type.IsPrimitive)
                {
                    return System.Convert.ChangeType(long.Parse(_text, NumberStyles.Integer, CultureInfo.InvariantCulture), _type, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // Reported below.
            }
            _error = "Cannot read '" + _text + "' as " + _type.Name;
            return null;
        }

        // The _nth (from 1) active control of type T named _name that takes taps, in printed order; null if none.
        private static T Pressable<T>(string _name, int _nth) where T : Selectable
        {
            IEnumerable<Component> components = Candidates();
            if (Clickable != null)
            {
                List<Component> reachable = new List<Component>();
                foreach (GameObject root in Clickable())
                {
                    reachable.AddRange(root.GetComponentsInChildren<Component>());
                }
                components = reachable;
            }
            foreach (Component component in components)
            {
                T control = component as T;
                if ((object)control != null && !control.m_destroyed && control.name == _name && control.isActiveAndEnabled && --_nth == 0)
                {
                    return control;
                }
            }
            return null;
        }

        // "click Name [N]": presses the Nth (default the first) button or toggle of that name, or the OnGUI button with that label.
        private static void Click(List<string> _args, TextWriter _output)
        {
            int nth;
            if (_args.Count < 2 || !int.TryParse(_args[_args.Count - 1], NumberStyles.None, CultureInfo.InvariantCulture, out nth) || nth < 1)
            {
                nth = 1;
            }
            else
            {
                _args = _args.GetRange(0, _args.Count - 1);
            }
            string name = string.Join(" ", _args);
            Selectable target = (Selectable)Pressable<Button>(name, nth) ?? Pressable<Toggle>(name, nth);
            if ((object)target == null)
            {
                // An OnGUI button drawn in the last pass is pressed in the next one.
                if (nth == 1 && GUI.s_drawn.Exists(drawn => drawn.Value == "[" + name + "]" && drawn.Key && drawn.Key.activeInHierarchy))
                {
                    GUI.s_pressed = name;
                    return;
                }
                _output.WriteLine("Unknown button: " + name + (nth == 1 ? "" : " " + nth));
                return;
            }
            if (!target.interactable)
            {
                _output.WriteLine(name + ": not interactable");
                return;
            }
            try
            {
                // A tap on a toggle here only sets it on, so tapping a toggle that is already on
                // leaves it on. In Unity a click flips isOn, which turns an on toggle off unless
                // its toggle group forbids switching all off.
                if (target is Button)
                {
                    ((Button)target).onClick.Invoke();
                }
                else
                {
                    ((Toggle)target).isOn = true;
                }
            }
            catch (Exception exception)
            {
                _output.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
                Debug.LogException(exception);
            }
        }

        // "slide Name V": drags the slider of that name to V, raising its onValueChanged.
        private static void Slide(List<string> _args, TextWriter _output)
        {
            float value;
            if (_args.Count != 2 || !float.TryParse(_args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                _output.WriteLine("Usage: slide NAME VALUE");
                return;
            }
            Slider slider = Pressable<Slider>(_args[0], 1);
            if ((object)slider == null || !slider.interactable)
            {
                _output.WriteLine((object)slider == null ? "Unknown slider: " + _args[0] : _args[0] + ": not interactable");
                return;
            }
            try
            {
                slider.value = value;
            }
            catch (Exception exception)
            {
                _output.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);
                Debug.LogException(exception);
            }
        }

        // "touch P": one finger on the screen pressing with P (0 to 1) of the maximum pressure; "touch end" lifts it.
        private static void PlaceFinger(List<string> _args, TextWriter _output)
        {
            float share = 0f;
            bool lift = _args.Count == 1 && _args[0] == "end";
            if (!lift && (_args.Count != 1 || !float.TryParse(_args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out share)))
            {
                _output.WriteLine("Usage: touch PRESSURE (0 to 1) or touch end");
                return;
            }
            Touch touch = Input.Fingers.Count > 0 ? Input.Fingers[0] : new Touch { phase = TouchPhase.Began, maximumPossiblePressure = MaxPressure };
            Input.Fingers.Clear();
            if (lift)
            {
                touch.phase = TouchPhase.Ended;
            }
            else
            {
                touch.pressure = share * MaxPressure;
            }
            Input.Fingers.Add(touch);
        }
    }
}
