/*
 * A serializable pair of an item kind and a quantity.
 */
using System;
using KV;

[Serializable]
public class GameItemData
{
		public ItemEnum itemEnum;
		public int itemNum;
}
