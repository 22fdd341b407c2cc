/*
 * Drives the program only through Program.Step lines and checks the status strings it returns,
 * from menu clicks to walking, jumping, stabbing, NPC walking and music. xUnit builds a new
 * GameTests for each test, so the constructor's Program.Start puts every test back on Menu with
 * time at 1. Play returns only the last line's status, and Level first clicks through to running
 * gameplay. Tests share the static engine, so parallel runs are turned off for the assembly.
 * Several tests move the NPC or the Ground directly to set up a case.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins from Menu, as the program does.
public class GameTests
{
    public GameTests() => Program.Start();

    /// <summary>
    /// Each status but the last is dropped; with no lines the result is "".
    /// </summary>
    static string Play(params string[] lines) => lines.Aggregate("", (_, line) => Program.Step(line));

    /// <summary>
    /// Even with no lines, Level still makes both clicks.
    /// </summary>
    static string Level(params string[] lines) => Play(["click Menu_Play", "click Menu_AvancarMenuInicial", .. lines]);

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    // Puts the NPC there, to stay.
    static void Npc(float x, float z)
    {
        // With speed 0 the stub agent's step is 0, so any destination leaves the NPC where it is
        // put.
        GameObject.Find("NPC").GetComponent<NavMeshAgent>().speed = 0;
        GameObject.Find("NPC").transform.position = new Vector3(x, 1, z);
    }

    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        Assert.StartsWith("Nivel t=0", Play("click Menu_Play"));
        var input = new StringReader("click Menu_Sair\nclick Menu_Play");
        // After Menu_Sair quits, Run must stop before reading the next line, which therefore is
        // still there to read.
        Program.Run(input, new StringWriter());
        Assert.Equal("click Menu_Play", input.ReadLine());
    }

    [Fact]
    public void StartMenuOpensEachPanelInPlaceOfMain()
    {
        Assert.Contains("t=0 cursor=None shown=MenuInicial,Main ", Play("click Menu_Play"));
        foreach (var panel in new[] { "Controlos", "Creditos", "Definicoes" })
        {
            // Each sub-panel takes Main's place in the shown list, and its back button restores
            // Main.
            Assert.Contains($"shown=MenuInicial,{panel} ", Play("click Menu_Ir" + panel));
            Assert.Contains("shown=MenuInicial,Main ", Play("click Menu_Voltar" + panel));
        }
        Assert.Contains("t=1 cursor=Locked shown=- ", Play("click Menu_AvancarMenuInicial"));
    }

    [Fact]
    public void SliderSetsFieldOfView()
    {
        Assert.Contains(" fov=90 ", Play("click Menu_Play", "click Menu_IrDefinicoes", "slider 90"));
    }

    [Fact]
    public void EscapePausesAndResumesButNotAtTheStartMenu()
    {
        Assert.Contains("shown=MenuInicial,Main ", Play("click Menu_Play", "Escape"));
        Assert.Contains("t=0 cursor=None shown=MenuPausa ", Play("click Menu_AvancarMenuInicial", "Escape"));
        // The blank line releases Escape first, since GetKeyDown fires only if the key was up the
        // frame before.
        Assert.Contains("t=1 cursor=Locked shown=- ", Play("", "Escape"));
        Assert.Contains("t=1 cursor=Locked shown=- ", Play("", "Escape", "click Menu_Continuar"));
    }

    [Fact]
    public void RestartReloadsTheLevelKeepingOneGameManager()
    {
        Level("W x30", "Escape");
        var manager = Object.FindObjectOfType<GameManager>();
        // Restart returns the player to its spawn point, (0,1,0), after it walked 30 frames.
        Assert.Contains("t=0 cursor=None shown=MenuInicial,Main player=(0.00,1.00,0.00)", Play("click Menu_ReiniciarNivel"));
        // The GameManager from before the reload is the only one left.
        Assert.Same(manager, Object.FindObjectsOfType<GameManager>().Single());
        Assert.Contains("shown=MenuPausa ", Play("click Menu_AvancarMenuInicial", "Escape"));
    }

    [Fact]
    public void LeaveGoesToMenuWithoutGameManager()
    {
        Assert.StartsWith("Menu t=1 cursor=None shown=Menu", Level("Escape", "click Menu_Sair"));
        Assert.Null(Object.FindObjectOfType<GameManager>());
        Assert.Contains("shown=MenuPausa ", Level("Escape"));
    }

    [Fact]
    public void WalkAtSpeedSixWithLettersAndArrows()
    {
        // 60 frames of 1/60 s at speed 6 move 6 units: z goes 0 to 6.
        Assert.Contains("player=(0.00,1.00,6.00)", Level("W x60"));
        // S for half a second takes z back to 3, then D for a second takes x to 6.
        Assert.Contains("player=(6.00,1.00,3.00)", Play("S x30", "D x60"));
        Assert.Contains("player=(3.00,1.00,3.00)", Play("A x30"));
        // Two axes held for 30 frames move 3 along each, so diagonals are not normalised.
        Assert.Contains("player=(6.00,1.00,6.00)", Play("UpArrow RightArrow x30"));
        Assert.Contains("player=(3.00,1.00,3.00)", Play("DownArrow LeftArrow x30"));
    }

    [Fact]
    public void CrouchHalvesSpeedLowersCameraOnceAndStopsJumps()
    {
        // Crouched, a second of W covers 3 units, half speed, and the camera sits 0.5 lower at
        // 1.10.
        Assert.Contains("player=(0.00,1.00,3.00) cam=1.10", Level("LeftControl W x60"));
        // Space does nothing while crouched, and holding crouch on does not lower the camera
        // further.
        Assert.Contains("player=(0.00,1.00,3.00) cam=1.10", Play("LeftControl Space", "LeftControl x30"));
        Assert.Contains("cam=1.60", Play(""));
    }

    [Fact]
    public void JumpRisesAboutJumpHeightAndLandsToJumpAgain()
    {
        float top = 0;
        Level("Space");
        for (int i = 0; i < 120; i++)
        {
            top = System.Math.Max(top, At("Player").y);
            Play("");
        }
        // 120 frames are two seconds, time to reach the top and land; the centre peaks near y 4,
        // about 3 above the start.
        Assert.InRange(top, 3.8f, 4.05f);
        // Landing puts the centre back at y 1, on Ground's top.
        Assert.Contains("player=(0.00,1.00,0.00)", Play(""));
        Play("Space", "x30");
        Assert.True(At("Player").y > 3);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinNinety()
    {
        // One frame of mouse X 54 leaves the player facing +x, since a second of W then moves it 6
        // along x.
        Assert.Contains("player=(6.00,1.00,", Level("mouse:54,0", "W x60"));
        Play("mouse:0,-100");
        // Looking down or up stops at straight down or up, forward.y -1 or 1, however far the
        // mouse goes.
        Assert.Equal(-1, GameObject.Find("Camera").transform.forward.y, 3);
        Play("mouse:0,200");
        Assert.Equal(1, GameObject.Find("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void WalkingAndCrouchingSetThePlayersAnimatorBools()
    {
        Assert.Contains("anim=Caminhar ", Level("W"));
        Assert.Contains("anim=Crouch ", Play("", "LeftControl"));
        Assert.Contains("anim=- ", Play(""));
    }

    [Fact]
    public void NoKeyMovesThePlayerWhileTimeIsStopped()
    {
        // While the start menu stops time, keys and mouse leave the player at its spawn point.
        Assert.Contains("player=(0.00,1.00,0.00) ", Play("click Menu_Play", "W mouse:54,0 x30"));
        Assert.Contains("player=(0.00,1.00,0.00) ", Play("click Menu_AvancarMenuInicial", "Escape", "D Space x30"));
    }

    [Fact]
    public void BackstabRespawnsTheNpcWithDeathAndStabSounds()
    {
        Level();
        // With the view unturned the knife's box spans z 0.3..0.9 and the back hitbox z
        // 0.75..1.05, so they overlap while the front hitbox, z 1.1..1.5, does not.
        Npc(0.3f, 1.3f);
        // A backstab brings vida back to 125 and plays a stab, maybe a kill, a death sound and the
        // music.
        Assert.Matches(@"vida=125 playing=stab\d,(kill\d,)?death\d,music", Play("", "Mouse0"));
        Assert.Contains(At("NPC"), new[] { new Vector3(10, 1, 10), new Vector3(40, 1, 60), new Vector3(-10, 1, 80) });
    }

    [Fact]
    public void StabDealsFortyOnceEveryHundredFramesWhenTimeRuns()
    {
        Level();
        // At z 0.4 the front hitbox spans z 0.2..0.6 and meets the knife, while the back one, z
        // -0.15..0.15, does not.
        Npc(0.3f, 0.4f);
        Assert.Contains("vida=60 playing=stab", Play("", "Mouse0"));
        // 99 frames after the first stab, a second one deals nothing; one frame later, below, it
        // deals another forty.
        Assert.Contains("vida=60 ", Play("x98", "Mouse0"));
        Assert.Contains("vida=20 ", Play("", "Mouse0"));
        // While paused, Mouse0 neither hurts the NPC nor plays a sound; the one-second stab sound
        // has long ended.
        Assert.Contains("vida=20 playing=music", Play("x100", "Escape", "Mouse0"));
        Npc(20, 20);
        // Ground's top rises to y 1.3, inside the knife's box at y 1.2..1.4; with the NPC away,
        // the unpaused stab plays only the swing.
        GameObject.Find("Ground").transform.position = new Vector3(25, 0.8f, 45);
        Assert.Contains("playing=swing,music", Play("Escape", "Mouse0"));
    }

    [Fact]
    public void KnifeAnimationFollowsTheBackHitboxAndAttacks()
    {
        Level();
        Npc(0.3f, 1.3f);
        Assert.Contains("knife=isIdleBackstab ", Play(""));
        Npc(20, 20);
        Assert.Contains("knife=- ", Play(""));
        Npc(0.3f, 1.3f);
        // Stabbing from behind keeps both bools; 99 frames later only isBackstab is left, and the
        // next frame clears it.
        Assert.Contains("knife=isIdleBackstab,isBackstab ", Play("", "Mouse0"));
        Assert.Contains("knife=isBackstab ", Play("x99"));
        Assert.Contains("knife=- ", Play(""));
        Assert.Contains("knife=isNormalAttack ", Play("Mouse0"));
    }

    [Fact]
    public void NpcWalksOnToTargetsOnTheGroundOnlyButNotAtTimeZero()
    {
        // The start menu stops time, so the NPC stays at its spawn point.
        Assert.Contains("npc=(0.00,1.00,6.00)", Play("click Menu_Play", "x30"));
        // Once back on the ground made to span x = -5..15, it refuses targets beyond.
        GameObject.Find("Ground").transform.position = new Vector3(5, -0.5f, 45);
        GameObject.Find("Ground").GetComponent<Collider>().size = new Vector3(20, 1, 100);
        // 3600 frames are a minute of running time.
        Play("click Menu_AvancarMenuInicial", "x3600");
        for (int i = 0; i < 2400; i++)
        {
            Play("");
            // The NPC keeps within 2 units of the ground's edges over 2400 frames.
            Assert.InRange(At("NPC").x, -7, 17);
        }
        var before = At("NPC");
        Play("x10");
        // It is still walking at the end.
        Assert.NotEqual(before, At("NPC"));
    }

    [Fact]
    public void MusicGoesOnFromClipToClipUntilMuted()
    {
        Play("click Menu_Play");
        for (int i = 0; i < 300; i++)
        {
            // Clips of 2, 3 and 4 seconds follow each other with no frame of silence over five
            // seconds.
            Assert.Contains(" playing=music", Play(""));
        }
        // Muting through the Definicoes toggle leaves nothing playing 300 frames on.
        Assert.EndsWith(" playing=-", Play("click Menu_IrDefinicoes", "toggle on", "x300"));
        Assert.Contains(" playing=music", Play("toggle off"));
    }

    [Fact]
    public void EmptySoundListsAreSkipped()
    {
        Level();
        var audio = Object.FindObjectOfType<AudioManagement>();
        audio.Audios = audio.DeathAudios = [];
        Object.FindObjectOfType<KnifeScript>().StabSounds = [];
        Npc(0.3f, 1.3f);
        // With no sounds in the lists the backstab still respawns the NPC, and only the music
        // plays.
        Assert.Contains("vida=125 playing=music", Play("", "Mouse0"));
    }
}
