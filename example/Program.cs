/*
 * The example host: runs the plug-in's frames on a world file; on a client it then prints the
 * panel and the pins, clicks off the toggles that "hide" lines name, and prints the pins again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

string[] file = File.ReadAllLines(args[0]);
string[][] lines = World.Words(file);
GameObject main = World.Load(file, args.Contains("--dedicated"));
int frames = lines.Where(w => w[0] == "frames").Select(w => int.Parse(w[1])).DefaultIfEmpty(300).Last();
for (int i = 0; i < frames; i++) { main.SendMessage("Update"); }
if (args.Contains("--dedicated")) { return; }

Transform panel = Minimap.instance.m_largeRoot.transform.Find("SeedMapPanel");
foreach (Text text in panel.GetComponentsInChildren<Text>(true)) { Console.WriteLine("panel: " + text.text); }
PrintPins();
foreach (string[] hide in lines.Where(w => w[0] == "hide"))
{
    Console.WriteLine("click: " + hide[1] + " off");
    panel.Find(hide[1]).GetComponent<Toggle>().isOn = false;
}
main.SendMessage("Update");
PrintPins();

static void PrintPins()
{
    Console.WriteLine("pins: " + Minimap.instance.m_pins.Count);
    Minimap.instance.m_pins.ForEach(p => Console.WriteLine($"  {p.m_name} at {p.m_pos.x:0}, {p.m_pos.z:0}, icon {p.m_icon?.name ?? "none"}"));
}
