/*
 * Empty SkyEnemy subclass; all of its behaviour comes from SkyEnemy.
 */
using UnityEngine;
public class Monster8 :SkyEnemy{
}
