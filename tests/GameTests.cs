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

    static string Play(params string[] lines) => lines.Aggregate("", (_, line) => Program.Step(line));

    static string Level(params string[] lines) => Play(["click Menu_Play", "click Menu_AvancarMenuInicial", .. lines]);

    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    // Puts the NPC there, to stay.
    static void Npc(float x, float z)
    {
        GameObject.Find("NPC").GetComponent<NavMeshAgent>().speed = 0;
        GameObject.Find("NPC").transform.position = new Vector3(x, 1, z);
    }

    [Fact]
    public void MainMenuPlaysAndQuits()
    {
        Assert.StartsWith("Nivel t=0", Play("click Menu_Play"));
        var input = new StringReader("click Menu_Sair\nclick Menu_Play");
        Program.Run(input, new StringWriter());
        Assert.Equal("click Menu_Play", input.ReadLine());
    }

    [Fact]
    public void StartMenuOpensEachPanelInPlaceOfMain()
    {
        Assert.Contains("t=0 cursor=None shown=MenuInicial,Main ", Play("click Menu_Play"));
        foreach (var panel in new[] { "Controlos", "Creditos", "Definicoes" })
        {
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
        Assert.Contains("t=1 cursor=Locked shown=- ", Play("", "Escape"));
        Assert.Contains("t=1 cursor=Locked shown=- ", Play("", "Escape", "click Menu_Continuar"));
    }

    [Fact]
    public void RestartReloadsTheLevelKeepingOneGameManager()
    {
        Level("W x30", "Escape");
        var manager = Object.FindObjectOfType<GameManager>();
        Assert.Contains("t=0 cursor=None shown=MenuInicial,Main player=(0.00,1.00,0.00)", Play("click Menu_ReiniciarNivel"));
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
        Assert.Contains("player=(0.00,1.00,6.00)", Level("W x60"));
        Assert.Contains("player=(6.00,1.00,3.00)", Play("S x30", "D x60"));
        Assert.Contains("player=(3.00,1.00,3.00)", Play("A x30"));
        Assert.Contains("player=(6.00,1.00,6.00)", Play("UpArrow RightArrow x30"));
        Assert.Contains("player=(3.00,1.00,3.00)", Play("DownArrow LeftArrow x30"));
    }

    [Fact]
    public void CrouchHalvesSpeedLowersCameraOnceAndStopsJumps()
    {
        Assert.Contains("player=(0.00,1.00,3.00) cam=1.10", Level("LeftControl W x60"));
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
        Assert.InRange(top, 3.8f, 4.05f);
        Assert.Contains("player=(0.00,1.00,0.00)", Play(""));
        Play("Space", "x30");
        Assert.True(At("Player").y > 3);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinNinety()
    {
        Assert.Contains("player=(6.00,1.00,", Level("mouse:54,0", "W x60"));
        Play("mouse:0,-100");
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
        Assert.Contains("player=(0.00,1.00,0.00) ", Play("click Menu_Play", "W mouse:54,0 x30"));
        Assert.Contains("player=(0.00,1.00,0.00) ", Play("click Menu_AvancarMenuInicial", "Escape", "D Space x30"));
    }
}
