using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>Reads input lines, one command each, and carries them out on the running game.</summary>
    public static class Program
    {
        /// <summary>
        /// Lines are read only after Boot has run the first frame, and reading stops at end of
        /// input or once EngineLoop.quit is set.
        /// </summary>
        public static void Main()
        {
            Scenes.Boot();
            string line;
            while (!EngineLoop.quit && (line = Console.ReadLine()) != null) Run(line);
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// With the invariant culture a point is always the decimal separator, whatever the
        /// machine's locale.
        /// </summary>
        static float Num(string s) { return float.Parse(s, Inv); }

        /// <summary>Carries out one input line; a line that can't be carried out prints why.</summary>
        public static void Run(string line)
        {
            // Everything from the first # on is a comment, so text, call and rpc arguments can
            // never contain #.
            int hash = line.IndexOf('#');
            // A null separator list splits on any whitespace, and empty entries are dropped, so
            // runs of spaces and tabs count as one gap.
            string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return;
            // Words from the fourth on, joined by single spaces; only call uses it, and it is
            // empty when the line has three words or fewer.
            string rest = string.Join(" ", w.Skip(3));
            // A missing word, a bad number or a path that finds nothing throws here; the message
            // is printed and the next line still runs.
            try
            {
                switch (w[0])
                {
                    // Runs up to N frames, stopping early if a frame sets quit.
                    case "wait": for (int i = int.Parse(w[1]); i > 0 && !EngineLoop.quit; i--) EngineLoop.Frame(); break;
                    case "down": Input.SetKey(w[1], true); break;
                    case "up": Input.SetKey(w[1], false); break;
                    // Axis names with spaces are typed with _, so "axis Mouse_X 0.3" sets "Mouse
                    // X".
                    case "axis": Input.SetAxis(w[1].Replace('_', ' '), Num(w[2])); break;
                    case "text": Type(Find(w[1]), string.Join(" ", w.Skip(2))); break;
                    case "call": Call(Find(w[1]), w[2], rest); break;
                    case "slide": Find(w[1]).GetComponent<Slider>().value = Num(w[2]); break;
                    case "remote": Remote(w); break;
                    case "show": Show(w.Length > 1 ? Find(w[1]) : null); break;
                    default: Console.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("can't do \"" + line.Trim() + "\": " + e.Message);
            }
        }

        /// <summary>A GameObject by its path from its root, as GameObject.Find, but hidden objects count too; _ stands for a space.</summary>
        public static GameObject Find(string path)
        {
            // Each part of the path is looked for only among the children of the previous match;
            // when siblings share a name, the first wins.
            IEnumerable<GameObject> level = EngineLoop.Roots();
            GameObject found = null;
            foreach (string part in path.Split('/'))
            {
                // A name with a space and one with _ in its place both match the same part.
                found = level.FirstOrDefault(g => g.name.Replace(' ', '_') == part) ?? throw new InvalidOperationException("no object at " + path);
                level = Children(found);
            }
            return found;
        }

        static IEnumerable<GameObject> Children(GameObject go)
        {
            // Inactive children are included; the filter keeps direct children only, never go
            // itself.
            return go.GetComponentsInChildren<Transform>(true).Where(t => t.parent == go.transform).Select(t => t.gameObject);
        }

        static void Type(GameObject go, string words)
        {
            InputField field = go.GetComponent<InputField>();
            if (field != null) field.text = words;
            else (go.GetComponent<Text>() ?? throw new InvalidOperationException(go.name + " has no Text")).text = words;
        }

        /// <summary>A UI event wired in a scene: METHOD on the script of go that has it.</summary>
        static void Call(GameObject go, string method, string arg)
        {
            // Only the first script with the method is called, even if later ones have it too.
            foreach (UnityEngine.MonoBehaviour script in go.GetComponents<UnityEngine.MonoBehaviour>())
            {
                MethodInfo m = EngineLoop.Method(script.GetType(), method);
                if (m == null) continue;
                // Every parameter is built from the same text, so a method with two parameters
                // gets arg twice, converted for each type.
                object[] args = m.GetParameters().Select(p => Arg(p.ParameterType, arg)).ToArray();
                EngineLoop.Call(script, method, args);
                return;
            }
            throw new InvalidOperationException(go.name + " has no script with " + method);
        }

        static object Arg(System.Type type, string arg)
        {
            if (type == typeof(string)) return arg;
            // A component parameter takes arg as a path and gets that object's component of the
            // type, or null if it has none.
            if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
            return Convert.ChangeType(arg, type, Inv);
        }

        static void Remote(string[] w)
        {
            switch (w[1])
            {
                case "room": PhotonServer.OpenRoom("NV_001"); break; // the game's version, as NetworkManager sends it
                case "spawn": PhotonServer.Spawn(Scenes.Prefab(w[2]), new Vector3(Num(w[3]), Num(w[4]), Num(w[5]))); break;
                case "move":
                    GameObject go = Find(w[2]);
                    // An optional seventh word is a yaw in degrees; without it the object's
                    // current rotation is sent.
                    Quaternion turn = w.Length > 6 ? Quaternion.Euler(0, Num(w[6]), 0) : go.transform.rotation;
                    PhotonServer.Stream(go.GetComponent<PhotonView>().viewID, turn, new Vector3(Num(w[3]), Num(w[4]), Num(w[5])));
                    break;
                // All words after the method become one string argument; with none, the RPC gets
                // no arguments.
                case "rpc": PhotonServer.Rpc(Find(w[2]).GetComponent<PhotonView>().viewID, w[3], w.Length > 4 ? new object[] { string.Join(" ", w.Skip(4)) } : new object[0]); break;
                case "destroy": PhotonServer.Destroy(Find(w[2]).GetComponent<PhotonView>().instantiationId); break;
                default: throw new InvalidOperationException("unknown remote command " + w[1]);
            }
        }

        /// <summary>Prints the screen: scene, enabled cameras, the active objects, and what OnGUI drew.</summary>
        static void Show(GameObject under)
        {
            Console.WriteLine("scene " + EngineLoop.sceneName + " at " + Time.time.ToString("0.00", Inv) + " s");
            Console.WriteLine("cameras: " + string.Join(", ", EngineLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Camera>()).Where(c => c.enabled).Select(c => Path(c.transform))));
            foreach (GameObject root in under != null ? new[] { under } : EngineLoop.Roots()) Print(root, 0);
            foreach (string d in GUI.drawn) Console.WriteLine("drawn: " + d);
        }

        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        static void Print(GameObject go, int depth)
        {
            // An inactive object is skipped with its whole subtree.
            if (!go.activeInHierarchy) return;
            string pad = new string(' ', depth * 2);
            Console.WriteLine(pad + go.name + " [" + go.tag + "] " + go.transform.position + " " + Angles(go.transform.rotation));
            foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
                Console.WriteLine(pad + "  - " + c.GetType().Name + Values(c));
            foreach (GameObject child in Children(go)) Print(child, depth + 1);
        }

        /// <summary>A rotation as Euler angles in degrees, 0 to 360, in Unity's order (z, then x, then y).</summary>
        static string Angles(Quaternion q)
        {
            Vector3 f = q * Vector3.forward, r = q * new Vector3(1, 0, 0), u = q * Vector3.up;
            // Radians to degrees, shifted by 360 before the remainder so negatives wrap: -0.5236
            // rad gives -30 + 360 = 330.
            Func<double, string> deg = a => ((a * 180 / Math.PI + 360) % 360).ToString("0.#", Inv);
            // Clamp keeps rounding just past ±1 out of Asin, which would give NaN. The identity
            // has forward (0,0,1), right (1,0,0), up (0,1,0), so prints rot(0, 0, 0).
            return "rot(" + deg(Math.Asin(Mathf.Clamp(-f.y, -1, 1))) + ", " + deg(Math.Atan2(f.x, f.z)) + ", " + deg(Math.Atan2(r.y, u.y)) + ")";
        }

        static string Values(Component c)
        {
            var text = "";
            // Walks from the component's own type up to, not including, Component; DeclaredOnly
            // lists each member once, at the class that declares it.
            for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach (MemberInfo m in t.GetFields(flags).Cast<MemberInfo>().Concat(t.GetProperties(flags)))
                {
                    System.Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
                    bool asset = typeof(Material).IsAssignableFrom(type) || typeof(AudioClip).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type);
                    // Only primitives, enums, strings, asset references and clip lists print;
                    // vectors and other structs are left out.
                    if (!(type.IsPrimitive || type.IsEnum || type == typeof(string) || asset || type == typeof(List<AudioClip>))) continue;
                    object v;
                    // A property whose getter throws is skipped rather than stopping the listing.
                    try { v = m is FieldInfo fi ? fi.GetValue(c) : ((PropertyInfo)m).GetValue(c); }
                    catch (TargetInvocationException) { continue; }
                    // Strings are quoted with newlines escaped so each component stays on one
                    // line; a null value leaves nothing after =.
                    text += " " + m.Name + "=" + (v is float x ? x.ToString("0.##", Inv) : v is string s ? "\"" + s.Replace("\n", "\\n") + "\""
                        : v is UnityEngine.Object o ? o.name : v is List<AudioClip> l ? string.Join(",", l.Select(clip => clip == null ? "none" : clip.name)) : v);
                }
            }
            return text;
        }
    }
}
