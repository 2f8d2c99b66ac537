/*
 * These tests drive the character-select and match scenes by feeding timed input lines to
 * Program.Play, then inspect the resulting scene objects and the console text captured in a
 * StringWriter. The constructor runs before each test. It redirects the console, resets the
 * engine, sets up the scenes and loads Select, so every test starts from the selection screen.
 * Parallel runs are turned off at assembly level because the console and the engine are shared
 * globals. StartMatch and DefeatTeamTwo bring the game to a known point, and Find, Player,
 * HitPointsShown and Blocks read the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using KinematicCharacterController.Examples;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job and the rules it rests on, played through the example's scenes frame by frame from a clean engine.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written through Console during one test, so assertions can search it for
    /// FMOD messages, errors and logged selection numbers.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Redirecting before the reset and the scene load means that anything they print also
        // lands in log.
        Console.SetOut(log);
        Engine.Reset();
        Scenes.Setup();
        SceneManager.LoadScene("Select");
    }

    #region Jobs

    [Fact]
    public void FourPlayersSelectAndTheGameLoadsWithTheirChoices()
    {
        // Each line reads as time, player id, action and value. Player 0 pushes right once and
        // releases, which moves its choice off the first character; all four then confirm with
        // Jump at 0.3.
        Play("0.1 0 Move_Horizontal 1", "0.2 0 Move_Horizontal 0", "0.3 0 Jump 1", "0.3 1 Jump 1", "0.3 2 Jump 1", "0.3 3 Jump 1", "0.5 0 Jump 0");

        Assert.Equal(new[] { "Bramble", "Acorn", "Clover", "Clover" }, SessionConfiguration.Instance.characters.Select(c => c.name));
        // Teams follow the slot: players 0 and 1 end up on team One, and players 2 and 3 on team
        // Two.
        Assert.Equal(new[] { Team.One, Team.One, Team.Two, Team.Two }, SessionConfiguration.Instance.teamAffiliation);
        Assert.NotNull(Find<GameManager>());
    }

    [Fact]
    public void SpawnedPlayersCarryTheirClassTeamAndScreenQuarter()
    {
        // Player 3 pushes left once before everyone confirms, which is how its choice ends up as
        // Daisy in the asserts below.
        Play("0.1 3 Move_Horizontal -1", "0.2 3 Move_Horizontal 0", "0.3 0 Jump 1", "0.3 1 Jump 1", "0.3 2 Jump 1", "0.3 3 Jump 1", "0.5 0 Jump 0");

        var daisy = Player(3);
        // One tuple compares hit points, throw factor, team and the on-screen text together, so a
        // failure shows all four values.
        Assert.Equal((1, 1.5f, Team.Two, "1"), (daisy.healthpoints, daisy.throwFactor, daisy.team, HitPointsShown(3)));
        // The viewport rect is normalized with its origin at the bottom left, so x 0.5, y 0 and a
        // size of 0.5 by 0.5 is the lower right quarter.
        Assert.Equal(new Rect(0.5f, 0f, 0.5f, 0.5f), daisy.Camera.rect);
        Assert.Equal(new Vector3(2f, 1f, 4f), daisy.transform.position);
        Assert.Equal(12f, daisy.GetComponent<ExampleCharacterController>().MaxStableMoveSpeed, 3);
        Assert.Equal("Ramp", daisy.GetComponent<BuildingController>().SecondaryBuildingBlock.name);
        Assert.Equal((2, Team.One), (Player(0).healthpoints, Player(0).team));
    }

    [Fact]
    public void TimersLeadFromBuildingToFortressToKORoundWithRain()
    {
        StartMatch();
        var gameManager = Find<GameManager>();
        // The list is seeded with the current state because the event only reports changes made
        // after the subscription.
        var states = new List<GameState> { gameManager.GetGameState() };
        gameManager.GameStateChanged += states.Add;

        // A trailing release of Jump by player 0 has no effect on the game and is used throughout
        // to run play on to a given time, here 25.3 s.
        Play("25.3 0 Jump 0");
        Assert.Equal(new[] { GameState.Building, GameState.Fortress, GameState.KORound }, states);
        // The first five berries are the initial pile, which another test counts as 5, and the
        // test treats every later one as rain.
        var rain = Object.FindObjectsOfType<BerryController>().Skip(5).ToList();
        Assert.Equal(10, rain.Count);
        Assert.Contains(rain, berry => berry.canDamage);

        Play("28 0 Jump 0");
        // Each rain berry must still exist and must no longer do damage by 28 s. Unity's
        // overloaded == reports destroyed objects as null.
        Assert.All(rain, berry => Assert.False(berry.canDamage || berry == null));
    }

    [Fact]
    public void MusicParameterFollowsTheRound()
    {
        StartMatch();
        var music = Find<MusicManager>();
        Assert.Equal(1f, music.musicCurrentValue);

        Play("5.3 0 Jump 0");
        // The music parameter goes 1 in Building, 2 here at 5.3 s, and 3 in the KO round, as a
        // later test asserts.
        Assert.Equal(2f, music.musicCurrentValue);
        Assert.Contains("FMOD: event:/Music/Background GameState = 2", log.ToString());
    }

    [Fact]
    public void SecondPressPlacesTheBlockWhereThePreviewStands()
    {
        StartMatch();
        // The first press only shows the preview, and the block is placed by the second press at
        // 1.4.
        Play("1.0 0 Build_Primary 1", "1.2 0 Build_Primary 0");
        var preview = Find<BuildingPreview>().transform.position;

        Play("1.4 0 Build_Primary 1", "1.5 0 Build_Primary 0");
        var block = Blocks().Single();
        Assert.Equal("Crate(Clone)", block.name);
        // The placed crate sits 0.3 above the preview's position.
        Assert.Equal(preview + new Vector3(0f, 0.3f, 0f), block.transform.position);
        Assert.Equal((-2f, 0f), (preview.x, preview.y));
    }

    [Fact]
    public void AThrownBerryCostsAnEnemyAHitPoint()
    {
        StartMatch();
        // Player 0 picks a berry up in the fortress round and throws it; by 6.5 s it has struck
        // player 2, who drops from 2 hit points to 1.
        Play("5.3 0 Pick_Up 1", "5.4 0 Pick_Up 0", "5.5 0 Shoot 1", "5.6 0 Shoot 0", "6.5 0 Shoot 0");

        Assert.Equal((1, "1"), (Player(2).healthpoints, HitPointsShown(2)));
        Assert.Equal((2, 2), (Player(3).healthpoints, Player(1).healthpoints));
    }

    [Fact]
    public void TheLastDeathOfATeamShowsTheOtherTeamWinning()
    {
        DefeatTeamTwo();
        Assert.Contains("Team 'One' wins!", log.ToString());
        Assert.DoesNotContain(Object.FindObjectsOfType<PlayerLogic>(), p => p.team == Team.Two);
        // ToDictionary throws on duplicate keys, so this also requires every Image name in the
        // scene to be unique.
        var images = Object.FindObjectsOfType<Image>().ToDictionary(i => i.name, i => i.sprite.name);
        Assert.Equal(("Forest Background", "Meadow Background", "Left Team Wins"), (images["Left Background"], images["Right Background"], images["Winner"]));

        Play("1.5 0 Jump 0");
        Assert.Equal(1f, Find<CanvasGroup>().alpha);
        Assert.Equal("Restart", Button.Selected.name);
    }

    [Fact]
    public void TheRestartButtonLoadsTheSelectScene()
    {
        DefeatTeamTwo();
        // "ui" in place of a player id sends Submit to the interface, which presses the Restart
        // button that the previous test shows is selected.
        Play("0.5 ui Submit", "0.6 0 Jump 0");

        Assert.Null(Find<GameManager>());
        Assert.Equal(4, Object.FindObjectsOfType<CharacterSelector>().Length);
    }

    [Fact]
    public void ADestroyedBerryPlaysItsSound()
    {
        StartMatch();
        Object.Destroy(Object.FindObjectsOfType<BerryController>().First().gameObject);
        Play("0.3 0 Jump 0");

        // The logged position of the one-shot sound is printed with two decimals.
        Assert.Contains("FMOD: one-shot event:/SFX/Splat at (-1.00, 0.15, -3.00)", log.ToString());
    }

    [Fact]
    public void AGroundCollisionSpawnsASplashThatIsGoneAfterItsTimeAndTheBackgroundScrolls()
    {
        StartMatch();
        // A berry placed on a player is expected to produce no splash; only the ground contact
        // below does.
        Object.FindObjectsOfType<BerryController>().Last().transform.position = Player(2).transform.position;
        Play("0.25 0 Jump 0");
        Assert.DoesNotContain(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Splash(Clone)");

        Object.FindObjectsOfType<BerryController>().First().transform.position += new Vector3(0f, -0.15f, 0f);
        Play("0.3 0 Jump 0");
        var splash = Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Splash(Clone)");
        Assert.True(Object.FindObjectsOfType<ParticleSystem>().Single(p => p.name == "Ground").isPlaying);

        Play("1.4 0 Jump 0");
        Assert.True(splash == null);
        // The texture offset is compared with Time.time × 0.5 to three decimals, for example 0.7
        // at 1.4 s.
        Assert.Equal(Time.time * 0.5f, Find<Tex_scrolling>().GetComponent<Renderer>().material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void CharactersAreGroupedByClassAndFactionSkippingEmptySlots()
    {
        Play("0.1 0 Jump 0");
        var characters = Find<CharacterSelector>().playableCharacters;

        // The raw list holds an empty slot, and both groupings below leave it out.
        Assert.Contains(null, characters.Characters);
        Assert.Equal(new[] { "Tank: Acorn Clover", "Thrower: Bramble Daisy" }, characters.GetCharactersByClass().Select(g => $"{g.Key.name}: {string.Join(" ", g.Value.Select(c => c.name))}"));
        Assert.Equal(new[] { "Forest: Acorn Bramble", "Meadow: Clover Daisy" }, characters.GetCharactersByFaction().Select(g => $"{g.Key.name}: {string.Join(" ", g.Value.Select(c => c.name))}"));
    }

    #endregion

    #region Rules

    [Fact]
    public void ScrollingStepsOncePerPushWrapsAtBothEndsAndStopsWhenReady()
    {
        // The pushes include a partial value of 0.3, a push left, a Jump confirm at 0.9, and a
        // push after confirming.
        Play("0.1 0 Move_Horizontal 1", "0.2 0 Move_Horizontal 0.3", "0.3 0 Move_Horizontal 1", "0.4 0 Move_Horizontal 0", "0.5 0 Move_Horizontal 1", "0.6 0 Move_Horizontal 0",
            "0.7 0 Move_Horizontal -1", "0.8 0 Move_Horizontal 0", "0.9 0 Jump 1", "1.0 0 Move_Horizontal 1", "1.1 0 Move_Horizontal 0");

        // Only log lines that parse as whole numbers count as selection steps; all other console
        // output is ignored.
        var selections = log.ToString().Split(Environment.NewLine).Where(line => int.TryParse(line, out _));
        Assert.Equal(new[] { "0", "0", "0", "0", "1", "0", "1" }, selections);
        Assert.Equal("Bramble", SessionConfiguration.Instance.characters[0].name);
        // After confirming, the later push changes neither the stored character nor the sprite
        // shown.
        Assert.Equal("Bramble", Object.FindObjectsOfType<CharacterSelector>().Single(s => s.playerID == 0).selectionVisual.sprite.name);
    }

    [Fact]
    public void ASecondMusicManagerRemovesItselfAndTheFirstPlaysOn()
    {
        Play("0.1 0 Jump 0");
        var music = Find<MusicManager>();
        SceneManager.LoadScene("Select");
        Play("0.2 0 Jump 0");

        Assert.Same(music, Object.FindObjectsOfType<MusicManager>().Single());
        // Assert.Single with a predicate requires exactly one line ending in "Background start",
        // so the music was started only once across both loads.
        Assert.Single(log.ToString().Split(Environment.NewLine), line => line.EndsWith("Background start"));
    }

    [Fact]
    public void RegisteringAPlayerWithoutTeamLogsAnErrorAndRegistersNothing()
    {
        StartMatch();
        var gameManager = Find<GameManager>();
        // A freshly added PlayerLogic has no team set, which is what triggers the logged error.
        gameManager.RegisterPlayer(new GameObject().AddComponent<PlayerLogic>());

        Assert.Contains("Error: You tried to spawn a player with the <b>team</b> set to <b>None</b>", log.ToString());
        // The four spawned players are still the only ones registered.
        Assert.Equal(4, gameManager.teams.Values.Sum(team => team.Count));
    }

    [Fact]
    public void TheLastBerryGoneStartsTheKORoundAndStopsTheTimer()
    {
        StartMatch();
        Play("5.3 0 Jump 0");
        // Removing every berry at 5.4 s ends the fortress round at once, so the KO round and a
        // music value of 3 follow right away.
        foreach (var berry in Object.FindObjectsOfType<BerryController>())
            Object.Destroy(berry.gameObject);
        Play("5.4 0 Jump 0");
        Assert.Equal((GameState.KORound, 3f), (Find<GameManager>().GetGameState(), Find<MusicManager>().musicCurrentValue));

        Play("26 0 Jump 0");
        // At 26 s there are 10 berries, the same count the rain test sees.
        Assert.Equal(10, Object.FindObjectsOfType<BerryController>().Length);
    }

    [Fact]
    public void CancelShowsThePreviewAgainOnTheNextPressAndCooldownHoldsOffASecondBlock()
    {
        StartMatch();
        Play("1.0 0 Build_Secondary 1", "1.1 0 Build_Secondary 0", "1.2 0 Cancel 1", "1.3 0 Cancel 0");
        // Cancel removes the preview, and the next press only brings it back without placing
        // anything.
        Assert.Null(Find<BuildingPreview>());

        Play("1.4 0 Build_Secondary 1", "1.5 0 Build_Secondary 0");
        Assert.NotNull(Find<BuildingPreview>());
        Assert.Empty(Blocks());

        // Three further presses, one of them only 0.05 s after the previous one, leave exactly two
        // blocks in place.
        Play("1.6 0 Build_Secondary 1", "1.7 0 Build_Secondary 0", "1.75 0 Build_Secondary 1", "1.8 0 Build_Secondary 0", "2.2 0 Build_Secondary 1", "2.3 0 Build_Secondary 0");
        Assert.Equal(2, Blocks().Length);
    }

    [Fact]
    public void BerriesWaitForTheFortressRoundAndBuildingEndsWithItsRound()
    {
        StartMatch();
        Play("1.0 0 Pick_Up 1", "1.1 0 Pick_Up 0", "4.0 0 Build_Primary 1", "4.1 0 Build_Primary 0");
        // Picking up during the building round takes nothing, so all 5 berries remain.
        Assert.Equal(5, Object.FindObjectsOfType<BerryController>().Length);
        Assert.NotNull(Find<BuildingPreview>());

        Play("5.3 0 Build_Primary 1", "5.4 0 Build_Primary 0");
        // When the fortress round starts at 5.3 s the preview is removed, and the press at that
        // time places no block.
        Assert.Null(Find<BuildingPreview>());
        Assert.Empty(Blocks());
    }

    [Fact]
    public void ABerryOfOnesOwnTeamDoesNoHarmTurnsHarmlessOnTheGroundAndIsGoneAfterTwoContacts()
    {
        StartMatch();
        var berry = Object.FindObjectsOfType<BerryController>().First();
        // The berry counts as thrown by player 0 and falls at 6 units per second onto player 1, a
        // teammate on team One.
        berry.IsThrown(Player(0));
        berry.transform.position = Player(1).transform.position + new Vector3(0f, 2f, 0f);
        berry.GetComponent<Rigidbody>().velocity = new Vector3(0f, -6f, 0f);

        Play("0.4 0 Jump 0");
        // Hitting a teammate neither destroys the berry nor takes away its ability to damage.
        Assert.True(berry != null && berry.canDamage);

        Play("1.0 0 Jump 0");
        // By 1.0 s it has touched ground and been destroyed, while player 1 still has its 2 hit
        // points.
        Assert.True(berry == null && !berry.canDamage);
        Assert.Equal(2, Player(1).healthpoints);
    }

    #endregion

    private static void Play(params string[] lines) => Program.Play(new InputTrack(lines));

    /// <summary>
    /// Every player confirms the first character of their side; the game scene runs from about 0.17 s.
    /// </summary>
    private static void StartMatch() => Play("0.1 0 Jump 1", "0.1 1 Jump 1", "0.1 2 Jump 1", "0.1 3 Jump 1", "0.2 0 Jump 0");

    /// <summary>
    /// Pushes two damaging berries, apart, into each player of team Two, two hit points each.
    /// </summary>
    private static void DefeatTeamTwo()
    {
        StartMatch();
        var berries = Object.FindObjectsOfType<BerryController>();
        for (var i = 0; i < 4; i++)
        {
            berries[i].canDamage = true;
            // i / 2 sends berries 0 and 1 to player 2 and berries 2 and 3 to player 3, and i % 2
            // puts them 0.3 to the left or to the right.
            berries[i].transform.position = Player(2 + i / 2).transform.position + new Vector3(i % 2 == 0 ? -0.3f : 0.3f, 0f, 0f);
        }
        Play("0.3 0 Jump 0");
    }

    /// <summary>
    /// FindObjectOfType returns null when no such object exists, which the Assert.Null checks rely
    /// on.
    /// </summary>
    private static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Single throws if no player, or more than one, has this id.
    /// </summary>
    private static PlayerLogic Player(int id) => Object.FindObjectsOfType<PlayerLogic>().Single(p => p.PlayerID == id);

    private static string HitPointsShown(int id) => Object.FindObjectsOfType<Text>().Single(t => t.name == $"Hit points {id}").text;

    /// <summary>
    /// Blocks are recognised by the Block tag on objects that have a MeshFilter; a tagged object
    /// without one is not counted.
    /// </summary>
    private static GameObject[] Blocks() => Object.FindObjectsOfType<MeshFilter>().Where(f => f.gameObject.CompareTag("Block")).Select(f => f.gameObject).ToArray();
}
