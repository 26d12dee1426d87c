// The host plays Unity's part: it loads main_menu, then reads one line at a time and does what a
// button or the inspector would, runs frames and prints what a person would see.
//   <object> <member> [value]   call that public method of the active object's scripts, or set that public field
//   wait <seconds>              run frames of 0.02 s for that long
//   show <object>               print whether the object is active, its position and its rotation
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

SceneManager.sceneLoaded += scenes.build;
SceneManager.LoadScene("main_menu");
Engine.Frame();
report();
string line;
while ((line = Console.ReadLine()) != null) {
    var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length < 2) {
        continue;
    }
    Console.WriteLine("> " + line);
    try {
        if (words[0] == "wait") {
            for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / 0.02f); frames > 0; frames--) {
                Engine.Frame();
            }
        } else if (words[0] == "show") {
            show(words[1]);
        } else {
            press(words[0], words[1], words.Length > 2 ? words[2] : null);
        }
    } catch (Exception e) {
        Console.WriteLine("Exception: " + e.GetBaseException().Message);
    }
    report();
}

static void press(string name, string member, string value)
{
    var obj = GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    foreach (var script in obj.GetComponents<MonoBehaviour>()) {
        var method = script.GetType().GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length <= 1);
        if (method != null) {
            method.Invoke(script, method.GetParameters().Select(p => convert(value, p.ParameterType)).ToArray());
            return;
        }
        if (script.GetType().GetField(member) is FieldInfo field) {
            field.SetValue(script, convert(value, field.FieldType));
            return;
        }
    }
    throw new ArgumentException(name + " has no public " + member);
}

// A value names an object, or its component of the wanted type, or is parsed as a number, bool or string.
static object convert(string value, Type type)
{
    if (value == null) {
        return type.IsValueType ? Activator.CreateInstance(type) : null;
    }
    if (type == typeof(GameObject)) {
        return GameObject.Find(value);
    }
    if (typeof(Component).IsAssignableFrom(type)) {
        return GameObject.Find(value)?.GetComponent(type);
    }
    return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
}

static void show(string name)
{
    var obj = Object.FindObjectsOfType(typeof(Transform), true).Select(t => ((Transform)t).gameObject).FirstOrDefault(o => o.name == name)
        ?? throw new ArgumentException("no object " + name);
    Console.WriteLine($"{name}: active {obj.activeInHierarchy}, position {obj.transform.position}, rotation {obj.transform.eulerAngles}");
}

static void report()
{
    var open = scenes.panels.Where(p => p.activeInHierarchy).Select(p => p.name);
    Console.WriteLine($"[{SceneManager.GetActiveScene().name}] panels: {string.Join(", ", open)}");
    foreach (Text text in Object.FindObjectsOfType(typeof(Text))) {
        Console.WriteLine($"  {text.name}: {text.text}");
    }
}
