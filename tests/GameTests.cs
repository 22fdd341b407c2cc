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
}
