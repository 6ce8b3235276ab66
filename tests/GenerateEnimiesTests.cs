using UnityEngine;
using Xunit;

public class GenerateEnimiesTests
{
    [Fact]
    public void Scene1_1BringsItsFirstEnemyAt10Seconds()
    {
        Level.Load();
        var dadao = Engine.Prefab("dadao");
        var spawner = Level.Add<GenerateEnimies>("Spawner", x: 6);
        spawner.dadaoEnimyPrefab = dadao;
        Level.Run(9.9f);
        Assert.Null(GameObject.Find("dadao(Clone)"));
        Level.Run(0.2f);
        Assert.Equal(6, GameObject.Find("dadao(Clone)").transform.position.x);
    }
}
