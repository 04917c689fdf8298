/*
 * Implements LSDKInf by routing SDK calls into the game's item, save and UI systems. Grants go
 * through PaymentConfig and LItemManager, level queries read Data.self and the item manager, and
 * item-count changes are relayed from the game event dispatcher to the SDK's callback.
 */
using System;

//老版本SDK
//（商务或者其他渠道可能使用老版本）
public class DefaultSDKInfImpl : LSDKInf
{

		#region 兼容旧版本接口

		public bool ChangeItemCount (int itemId, int count, bool isBasicDataAlreadyChanged)
		{
				// The gift is granted and the UI refreshed in every case. Only the sync below is
				// skipped when the base data is already changed.
				PaymentConfig.GetItemGift (itemId, count, false);

				Data.self.ShowUpdateUI ();

				if (isBasicDataAlreadyChanged) {
						UnityEngine.Debug.LogError ("基础表已经处理完成了，不需要同步基础表-----2016.12.8");
						return true;
				}


				LItemManager.Instance.SynchronizeItem (itemId, count + 1, 1);
				return true;

		}

		public int GetGameLevel (bool isMaxLevel)
		{
				// The highest level is the count of the GameLevel item. Otherwise the current
				// chapter is returned while a game runs, and -9999 when neither applies.
				if (isMaxLevel) {
						return LItemManager.Instance.GetItem (ItemID.GameLevel).Count;
				}
				if (Data.self.beGameRunning) {
						return Data.self.selectChapterI;
				}

				return -9999;
		}

		public void OpenLevel (int levelCount, LOpenLevelType type)
		{
				// Type 2 unlocks up to ChapterMaxNum, types 1 and 0 unlock levelCount, and other
				// values do nothing.
				switch ((int)type) {
				case 2:
						GameDataSave.AddPassChapterI (Data.self.ChapterMaxNum, true);
						break;
				case 1:
						GameDataSave.AddPassChapterI (levelCount, true);
						break;
				case 0:
						GameDataSave.AddPassChapterI (levelCount, true);
						break;
				}
		}

		public void ShowAlertTip (string tip)
		{
				// Each non-empty line is shown as its own tip.
				string [] strArray = tip.Split ('\n');
				for (int i = 0; i < strArray.Length; i++) {
						if (!string.IsNullOrEmpty (strArray [i])) {
								UiMgr.self.panelShowTips.ShowWordTips (strArray [i]);
						}
				}
		}



		public void UpgradeItem (int itemId, int changeLevel, bool isBasicDataAlreadyChanged)
		{
				// Unlike ChangeItemCount, this flag only logs, and the sync runs either way.
				if (isBasicDataAlreadyChanged) {
						UnityEngine.Debug.LogError ("基础表已经处理完成了，不需要同步基础表");
				}

				LItemManager.Instance.SynchronizeItem (itemId, 1, 1);
		}
		public string getPackageData ()
		{
				return LItemManager.Instance.GetItemDataString ();
		}




		public void OnConfirmBuyCurrenty (int itemId, int count, int chargeId, float moeny, Action<bool> callback)
		{
				int index = 0;
				// itemId 2 opens panel 51, and every other item opens 53.
				if (itemId == 2) {
						index = 51;
				} else {
						index = 53;
				}

				PanelRMBTips.OpenPanel (index, itemId, null);

		}

		public void RegisterItemCountChanged (Action<int,int,LogData> callback)
		{
			//物品数量改变监听
			LGameEventDispatcher.addListener ("LItemCountChangeEvent", (sender, e) => {
				LItemCountChangeEvent eve = (LItemCountChangeEvent)e;
				if(callback!=null){
					callback(eve.itemId,eve.nums,null);
				}
			});
		}

		public void OnGotServerItemReward (string serverData)
		{
			//服务器奖励
			UnityEngine.Debug.Log("获取到服务器的奖励信息:" + serverData);
		}

		#endregion
}
