// Plays the engine on Android: starts the kit as Unity does before the first scene.
using System;
using System.Linq;
using System.Reflection;
using Brilenor.UnityKit.Android;
using UnityEngine;

Application.platform = RuntimePlatform.Android;
foreach (MethodInfo start in typeof(JavaInterface).Assembly.GetTypes()
    .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
    .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
{
    start.Invoke(null, null);
    Console.WriteLine($"started: {start.DeclaringType.Name}.{start.Name}");
}
