/*
 * Serializable per-role stat row: star level, attack growth and fight multipliers.
 */
using UnityEngine;

[System.Serializable]
public class RoleProperty
{
	public int starLv;
	public int baseAttack;
	public int attackWithLevel;
	public float fightMulitpleWithHp;
	public float fightMulitpleWithAttack;
}
