// Does the engine's part: builds the character as a scene would, starts it, then makes the calls
// that other game scripts would, one for each argument.
using System;
using System.Globalization;
using MoreMountains.CorgiEngine;
using UnityEngine;

GameObject player = new GameObject();
CorgiController corgi = player.AddComponent<CorgiController>();
corgi.colliderSize = new Vector2(1, 2);
ResizeController resize = player.AddComponent<ResizeController>();
GameObject body = new GameObject();
JellySprite jelly = body.AddComponent<JellySprite>();
body.transform.localScale = new Vector3(2, 2, 1);
body.transform.parent = player.transform;
player.SendMessage("Start");

void PrintState(int stage) {
    Console.WriteLine(FormattableString.Invariant(
        $"stage {stage}: body {jelly.transform.localScale.x:0.###}, collider {corgi.colliderSize.x:0.###} x {corgi.colliderSize.y:0.###}"));
}

PrintState(resize.GetCurrentStage());
resize.ListenForStageChange(PrintState);
foreach (string arg in args) {
    if (arg == "up") {
        resize.IncreaseStage();
    }
    else if (arg == "down") {
        resize.DecreaseStage();
    }
    else if (int.TryParse(arg, CultureInfo.InvariantCulture, out int delta)) {
        resize.ModifyStage(delta);
    }
    else if (arg.StartsWith("increment=")
        && float.TryParse(arg.Substring(10), CultureInfo.InvariantCulture, out float increment)) {
        // As the Inspector sets it
        resize.stageIncrement = increment;
    }
    else {
        Console.WriteLine("unknown command: " + arg);
    }
}
