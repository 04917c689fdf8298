/*
 * Serializable repair price row: repair percentage, payment type and amount.
 */
using UnityEngine;

[System.Serializable]
public class RepairCostData
{
    public int repairPercent;
    public PayTypeEnum costType;
    public int costNum;
}
