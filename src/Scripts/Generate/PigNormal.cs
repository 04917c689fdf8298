/*
 * Empty Enemy subclass; all of its behaviour comes from Enemy.
 */
using UnityEngine;
public class PigNormal:Enemy {
}
