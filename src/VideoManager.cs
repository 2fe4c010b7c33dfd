/*
 * Manager whose lifecycle hooks are all empty; OnInit ignores the configJson it receives.
 */
using UnityEngine;

public class VideoManager : BaseManager
{

    public override void OnDestroy()
    {

    }

    public override void OnInit(string configJson)
    {

    }

    public override void OnStart()
    {

    }
}
