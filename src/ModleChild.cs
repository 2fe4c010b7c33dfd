/*
 * Child component whose Set ignores its config; it has only BaseChild's empty lifecycle.
 */
using UnityEngine;

public class ModleChild : BaseChild
{
    public override void Set(string config)
    {
    }
}
