// The start: builds the scene as the Unity player would load it, then runs the frame loop with its console.
// Arguments (optional): userid pwd sp, read by GameSDK.GetLauchArg.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Scene.Build();
        Engine.Run(Console.In, Console.Out);
    }
}
