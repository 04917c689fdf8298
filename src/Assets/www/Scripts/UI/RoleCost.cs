/*
 * Serializable role price: a normal cost row plus optional debris payment, tied to beUseDebris.
 */
using UnityEngine;
using KV;

[System.Serializable]
public class RoleCost
{
    public CostDatas buyRoleCost;
    public bool beUseDebris;
    [VisibilityWithBoolAttribute("beUseDebris", true)]
    public ItemEnum debrisType;
    [VisibilityWithBoolAttribute("beUseDebris", true)]
    public int costDedirsNum;

}
