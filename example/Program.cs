// Plays the engine on Android: starts the kit as Unity does before the first scene, puts two
// toys in range, then does what a game's script would: searches, connects the first toy found, and
// sends it a vibration and GET_BATTERY.
using System;
using System.Linq;
using System.Reflection;
using Brilenor.UnityKit.Android;
using com.brilenor.sdklibrary;
using UnityEngine;

Application.platform = RuntimePlatform.Android;
foreach (MethodInfo start in typeof(JavaInterface).Assembly.GetTypes()
    .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
    .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
{
    start.Invoke(null, null);
    Console.WriteLine($"started: {start.DeclaringType.Name}.{start.Name}");
}

BrilenorSDK.toys.Add(new BrilenorToy { toyId = "toy-1", type = "mission2", deviceName = "Mission 2", battery = 85, rssi = -55 });
BrilenorSDK.toys.Add(new BrilenorToy { toyId = "toy-2", type = "solacepro", deviceName = "Solace Pro", battery = 60, rssi = -70 });

string firstToy = null;
ZenveLinSDK.AddGetNewToysListener(toy =>
{
    Console.WriteLine($"found: {toy.toyId} {toy.deviceName} ({toy.type}), battery {toy.battery}, rssi {toy.rssi}");
    firstToy ??= toy.toyId;
});
ZenveLinSDK.AddSearchToysResultListener((result, error) => Console.WriteLine($"search: {result} {error?.code} {error?.msg}"));
ZenveLinSDK.AddToysStatusChangedListener((toyId, status) => Console.WriteLine($"status: {toyId} {status}"));
ZenveLinSDK.AddCommandResultGotListener((result, data) => Console.WriteLine($"command: {result} {data}"));
ZenveLinSDK.AddBatteryChangedListener((toyId, battery) => Console.WriteLine($"battery: {toyId} {battery}"));

ZenveLinSDK.SearchToys();
ZenveLinSDK.ConnectToy(firstToy);
ZenveLinSDK.SendCommand(firstToy, new BrilenorCommand { type = BrilenorCommandType.VIBRATE, value = 10 });
ZenveLinSDK.SendCommand(firstToy, new BrilenorCommand { type = BrilenorCommandType.GET_BATTERY });
