/*
 * Checks that ResizeController moves a character between size stages and resizes its soft body and
 * collider together. Each test builds the same character through Start, which registers Record as
 * the stage listener, then drives the controller and compares State strings or the recorded calls.
 * The expected values fit a rule where each stage adds or removes stageIncrement (0.1 unless set)
 * of the stage-5 size: stage 7 gives a body of 2 × 1.2 = 2.4 and a collider of 1.2 × 2.4. The
 * assertions keep stages between 1 and 8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MoreMountains.CorgiEngine;
using UnityEngine;
using Xunit;

public class ResizeControllerTests {
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts with an empty player and an
    /// empty call list.
    /// </summary>
    readonly GameObject player = new GameObject();
    readonly List<string> calls = new List<string>();
    CorgiController corgi;
    JellySprite jelly;
    ResizeController resize;

    // Builds the character as example/Program.cs does, body at scale 2, collider 1 x 2, and starts it
    void Start(bool withCorgi = true) {
        if (withCorgi) {
            corgi = player.AddComponent<CorgiController>();
            corgi.colliderSize = new Vector2(1, 2);
        }
        resize = player.AddComponent<ResizeController>();
        GameObject body = new GameObject();
        jelly = body.AddComponent<JellySprite>();
        body.transform.localScale = new Vector3(2, 2, 1);
        body.transform.parent = player.transform;
        player.SendMessage("Start");
        resize.ListenForStageChange(Record);
    }

    // Reads both sizes, so a call made before both are resized shows
    void Record(int stage) {
        calls.Add(stage + " " + State());
    }

    string State() {
        return FormattableString.Invariant(
            $"{resize.GetCurrentStage()}: {jelly.transform.localScale.x:0.###}, {corgi.colliderSize.x:0.###} x {corgi.colliderSize.y:0.###}");
    }

    [Fact]
    public void StartResetsToStageFiveAndTellsNobody() {
        Start();
        Assert.Equal("5: 2, 1 x 2", State());
        Assert.Empty(calls);
    }

    [Theory]
    [InlineData(true, 0, "6 6: 2.2, 1.1 x 2.2", "8: 2.6, 1.3 x 2.6", "Already at maximum stage.")]
    [InlineData(false, 3, "7 7: 2.4, 1.2 x 2.4", "1: 1.2, 0.6 x 1.2", "Already at minimum stage.")]
    public void StepMovesOneStageThenOnlyLogsAtTheEnd(bool up, int from, string step, string end, string log) {
        Start();
        resize.ModifyStage(from);
        // ModifyStage always tells listeners, so its call is dropped here, leaving only the step's
        // own call.
        calls.Clear();
        if (up) resize.IncreaseStage(); else resize.DecreaseStage();
        Assert.Equal(new[] { step }, calls);

        // A change of 9 in either direction clamps to the last stage, so the next step has nowhere
        // to go.
        resize.ModifyStage(up ? 9 : -9);
        calls.Clear();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        if (up) resize.IncreaseStage(); else resize.DecreaseStage();
        // The console is restored before any assertion, so a failed assertion does not leave it
        // redirected.
        Console.SetOut(console);
        Assert.Equal(end, State());
        Assert.Empty(calls);
        Assert.Equal(log, output.ToString().Trim());
    }

    [Theory]
    [InlineData(2, "7 7: 2.4, 1.2 x 2.4")]
    [InlineData(9, "8 8: 2.6, 1.3 x 2.6")]
    [InlineData(-9, "1 1: 1.2, 0.6 x 1.2")]
    [InlineData(0, "5 5: 2, 1 x 2")]
    public void ModifyStageClampsAndAlwaysTells(int delta, string call) {
        Start();
        resize.ModifyStage(delta);
        Assert.Equal(new[] { call }, calls);
    }

    [Fact]
    public void RemovedListenerIsNotCalledAgain() {
        Start();
        resize.IncreaseStage();
        resize.RemoveStageChangeListener(Record);
        resize.IncreaseStage();
        Assert.Equal(new[] { "6 6: 2.2, 1.1 x 2.2" }, calls);
    }

    [Fact]
    public void StageIncrementSetsTheStepSize() {
        Start();
        resize.stageIncrement = 0.2f;
        resize.IncreaseStage();
        Assert.Equal("6: 2.4, 1.2 x 2.4", State());
    }

    [Fact]
    public void DirectScalesSetTheirTargetsAndTellNobody() {
        Start();
        resize.ScaleSoftBody(1.5f);
        resize.ScaleCorgi(0.5f);
        Assert.Equal("5: 3, 0.5 x 1", State());
        Assert.Empty(calls);
    }

    [Fact]
    public void BodyResizesWithoutCorgiController() {
        Start(false);
        // There is no CorgiController here, so Record's State would fail on the null corgi; the
        // listener is removed first.
        resize.RemoveStageChangeListener(Record);
        resize.IncreaseStage();
        Assert.Equal(2.2f, jelly.transform.localScale.x, 0.001f);
    }
}
