using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game as Unity would: builds the scenes, loads the select scene and plays an input track frame by frame,
/// printing what happens.
/// </summary>
public static class Program
{
    /// <summary>
    /// Game time of one frame.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// What has been reported already.
    /// </summary>
    private static readonly HashSet<Object> reported = new HashSet<Object>();

    public static void Main(string[] args)
    {
        Scenes.Setup();
        SceneManager.LoadScene("Select");
        Play(new InputTrack(File.ReadAllLines(args[0])));
    }

    /// <summary>
    /// Runs frames, feeding the track to the pads, until the track's last line.
    /// </summary>
    public static void Play(InputTrack track)
    {
        while (Time.time < track.EndTime)
        {
            track.Apply(Time.time);
            Engine.Step(FrameTime);
            Report();
        }
    }

    public static void Say(string line) => Console.WriteLine($"[{Time.time:F2}s] {line}");

    /// <summary>
    /// Prints what the frame brought that the game does not log itself.
    /// </summary>
    private static void Report()
    {
        foreach (var selector in Object.FindObjectsOfType<CharacterSelector>().Where(s => s.ready && reported.Add(s)))
            Say($"player {selector.playerID} chose {SessionConfiguration.Instance.characters[selector.playerID].name}, {SessionConfiguration.Instance.teamAffiliation[selector.playerID]}");
        foreach (var player in Object.FindObjectsOfType<PlayerLogic>().Where(reported.Add))
            Say($"player {player.PlayerID} spawned as {SessionConfiguration.Instance.characters[player.PlayerID].name}, team {player.team}, {player.healthpoints} hit points, camera {player.Camera.rect}");
        foreach (var block in Object.FindObjectsOfType<MeshFilter>().Where(b => b.gameObject.CompareTag("Block") && reported.Add(b)))
            Say($"block {block.name} placed at {block.transform.position}");
        foreach (var effect in Object.FindObjectsOfType<ParticleSystem>().Where(p => (p.isPlaying || p.name.EndsWith("(Clone)")) && reported.Add(p)))
            Say($"particles {effect.name} at {effect.transform.position}");
        foreach (var panel in Object.FindObjectsOfType<CanvasGroup>().Where(g => g.alpha == 1f && reported.Add(g)))
            Say($"game over screen faded in: {string.Join(", ", Object.FindObjectsOfType<Image>().Select(i => $"{i.name} shows {i.sprite.name}"))}; {Button.Selected.name} selected");
    }
}
