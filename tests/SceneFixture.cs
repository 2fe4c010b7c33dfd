using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The example's scene, built once in this process, for the tests that call the app's classes.
/// </summary>
public class SceneFixture
{
    public SceneFixture()
    {
        Application.persistentDataPath = App.NewData();
        SceneBuilder.Build();
        EngineLoop.Step(1f / 60f);
    }

    public static int VideoTargets()
    {
        return EngineLoop.Objects.Count(o => o.GetComponent<EasyAR.VideoTarget>() != null);
    }
}

[CollectionDefinition("scene")]
public class SceneCollection : ICollectionFixture<SceneFixture>
{
}
