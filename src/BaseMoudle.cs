/*
 * Abstract module contract with no shared state or default behaviour; every operation is left to
 * subclasses.
 */
using UnityEngine;

public abstract class BaseMoudle
{
    public abstract void OnInit();
    public abstract void Remove();
    public abstract void Change();
    public abstract void CleanMoudle();
    public abstract int GetCount();



}
