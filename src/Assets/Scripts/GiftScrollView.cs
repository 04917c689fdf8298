/*
 * Runs the gift tab of the shop by laying a fixed list of item ids into columns, with gifts to
 * show packed from the front and bought or hidden ones packed from the back. Awake picks the
 * month-card id and texture for slot 7, hooks the buttons and caches one price entry per id.
 * OnEnable and every purchase-panel callback rebuild the layout through ShowDetials. curSdkId
 * records which id each column holds and whether it is marked bought, and BtnBuy reads it to open
 * the matching panel or start the month-gift purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftScrollView : MonoBehaviour {
	
	//礼包购买按钮与按钮上的图片
	public Texture[] itemImgSprs;
    public RawImage[] itemImgs;
    public Button[] btnBuyTF;
    public Transform[] alreadyBuyTF;
    public SpriteNumber[] priceNum;
	public Transform specialpriceTF;

	public GameObject[] columns;


    /// <summary>
    /// Indices into this array line up with itemImgSprs and payItems; entry 7 is overwritten by
    /// SetMonth before anything reads it.
    /// </summary>
    private int[] buyItemIds = new int[] { 45, 46, 6, 7, 48, 56, 47, 57};
	//礼包购买列表对应的，当前显示的ItemID与是否已购买的标记
	private int[][] curSdkId = new int[9][]; 

    LPayItem[] payItems = null;

	private Vector3 initPos;

    public Transform specialLhqPriceTF;
    private Vector3 initPosLhq;

    public Texture textureForCM;

    public Texture[] texturesForCU;

    void Awake()
    {
		// Must run before the price loop below, since it may change buyItemIds[7].
		SetMonth();
        for (int i = 0; i < btnBuyTF.Length; i++)
        {
            EventTriggerListener.Get(btnBuyTF[i].gameObject).onClick = OnButtonClick;
        }
		// The special price marks are re-parented onto whichever button shows their gift, so their
		// original local offsets are saved here to reapply after each move.
		initPos = new Vector3(specialpriceTF.localPosition.x,specialpriceTF.localPosition.y, specialpriceTF.localPosition.z);

        initPosLhq = new Vector3(specialLhqPriceTF.localPosition.x, specialLhqPriceTF.localPosition.y, specialLhqPriceTF.localPosition.z);

        payItems = new LPayItem[buyItemIds.Length];
        for (int i = 0; i < buyItemIds.Length; i++)
        {
            payItems[i] = PaymentConfig.GetPayConfigItem(buyItemIds[i], 1 , DealPayReason.PAY_REASON_IAP_FIRST, true);
        }


    }

	void OnEnable()
	{
		ShowDetials ();
	}

	public void ShowDetials(){
		// Every column is re-enabled first, so columns hidden by a previous pass come back before
		// the hide checks at the end.
		ShowColumns ();
		
		//记录特定礼包所在的位置，用于隐藏对应的列
		int GiftLVZCShowPostion = 0;
		int GiftMonthShowPostion = 0;
		int showIndex = 0;
			
		// Two cursors fill the columns: showIndex grows from the front for gifts to show, and
		// lastID shrinks from the back for gifts not shown. With ids 45 and 6 bought, id 45 lands
		// in column 7 and id 6 in column 6, while 46, 7, 48, 56, 47 and the month gift take
		// columns 0 to 5.
		int lastID = this.buyItemIds.Length-1;

		for(int i=0;i<this.buyItemIds.Length;++i){
			int itemID = this.buyItemIds[i];
			bool _needShow = false;
			// Each branch sets _needShow from its own purchase flag; id 47 is always shown, and
			// any id matching no branch keeps _needShow false.
			if(itemID == 45)
			{
				if(!Data.self.CheckBuyGiftCJ()){
					_needShow = true;
				}
				else{
					_needShow = false;
				}
			}
			else if(itemID == 46)
			{
				if(!Data.self.CheckBuyGiftWD()){
					_needShow = true;
				}
				else{
					_needShow = false;
				}
            }
            else if (itemID == 6)
            {
                if (!PanelVip.beBuyVip1)
                {
                    _needShow = true;
                }
                else
                {
                    _needShow = false;
                }
            }
            else if (itemID == 7)
            {
                if (!PanelVip.beBuyVip2)
                {
                    _needShow = true;
                }
                else
                {
                    _needShow = false;
                }
            }
            else if (itemID == 48)
            {
                if (!PanelGiftQGLW.beBuyGiftQGLW)
                {
                    _needShow = true;
                }
                else
                {
                    _needShow = false;
                }
            }
            else if (itemID == 47)
            {
                _needShow = true;
            }
            else if (itemID == 56)
            {
                if (!PanelGiftLHQ.beBuyGiftLHQ)
                {
                    _needShow = true;
                }
                else
                {
                    _needShow = false;
                }
            }
	        else if (itemID == 57 ||itemID ==58 ||itemID ==59 || itemID ==60 )
            {
                // The month gift is offered only while one exists and has not been bought.
                if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy())
                {
                    _needShow = true;
                }
                else
                {
                    _needShow = false;
                }
            }

			if(_needShow)
			{
				int[] newItemOb = new int[2];
				// The texture is taken by list index i but placed in column showIndex, so the
				// image and the button move together.
				itemImgs[showIndex].texture = itemImgSprs[i];
			    // Remembers which column holds id 56 and which holds the month gift, so the final
			    // checks can hide those columns.
			    if (itemID == 56)
			    {
			        GiftLVZCShowPostion = showIndex;
                }else if (itemID == 57 || itemID == 58 || itemID == 59 || itemID == 60)
                {
                    GiftMonthShowPostion = showIndex;
                }
				
				newItemOb[0] = itemID;//将当前的itemID设置为SDKID
				newItemOb[1] = 0;//没被购买过，没改过图标
				
				btnBuyTF[showIndex].gameObject.SetActive(true);
				alreadyBuyTF[showIndex].gameObject.SetActive(false);
				
				curSdkId[showIndex] = newItemOb;
				LPayItem configItem = payItems[i];
				float priceNum = configItem.priceInRMB;
				if(itemID == 48)
				{
					// setNumber takes the price cast to int, so a price under 1, such as 0.1,
					// would show as 0; the special price mark is moved onto this button instead.
					if (priceNum<1)
					{
						specialpriceTF.gameObject.SetActive(true);
						// SetParent keeps the world position, so the saved local offset is
						// reapplied right after.
						specialpriceTF.SetParent(btnBuyTF[showIndex].transform);
                        specialpriceTF.localPosition = new Vector3(initPos.x, initPos.y, initPos.z);
                        this.priceNum[showIndex].gameObject.SetActive(false);
					}else{
						specialpriceTF.gameObject.SetActive(false);
                        this.priceNum[showIndex].setNumber((int)priceNum);
                        this.priceNum[showIndex].gameObject.SetActive(true);
                    }
				}
                else if (itemID == 56)
                {
                    if (priceNum < 1)
                    {
                        specialLhqPriceTF.gameObject.SetActive(true);
                        specialLhqPriceTF.SetParent(btnBuyTF[showIndex].transform);
                        specialLhqPriceTF.localPosition = new Vector3(initPosLhq.x, initPosLhq.y, initPosLhq.z);
                        this.priceNum[showIndex].gameObject.SetActive(false);
                    }
                    else
                    {
                        specialLhqPriceTF.gameObject.SetActive(false);
                        this.priceNum[showIndex].setNumber((int)priceNum);
                        this.priceNum[showIndex].gameObject.SetActive(true);
                    }
				}
                else
                {
					this.priceNum[showIndex].setNumber((int)priceNum);
                    this.priceNum[showIndex].gameObject.SetActive(true);
				}

				showIndex++;
			}
			else
			{
				int[] newItemOb = new int[2];
				// Gifts not shown fill columns from the back, with the buy button off and the
				// bought marker on.
				itemImgs[lastID].texture = itemImgSprs[i];
			    if (itemID == 56)
			    {
			        GiftLVZCShowPostion = lastID;
                }
                else if(itemID == 57 || itemID == 58 || itemID == 59 || itemID == 60)
                {
                    GiftMonthShowPostion = lastID;
                }
				newItemOb [0]= itemID;
				newItemOb [1] = 1;
				
				
				btnBuyTF[lastID].gameObject.SetActive(false);
				alreadyBuyTF[lastID].gameObject.SetActive(true);
				
				curSdkId[showIndex] = newItemOb;
				
				--lastID;
			}

            // These checks run on every iteration and hide the special price marks once their gift
            // is bought, even if an earlier pass parented them onto a button.
            if(PanelGiftQGLW.beBuyGiftQGLW)
            {
                specialpriceTF.gameObject.SetActive(false);
            }
            if (PanelGiftLHQ.beBuyGiftLHQ)
            {
                specialLhqPriceTF.gameObject.SetActive(false);
            }
        }

        // Hides the column that received id 56 when isCanShow001 is false.
        if (!AldeniaManager.GetInstance.isCanShow001)
        {
            columns[GiftLVZCShowPostion].SetActive(false);
        }
        // Hides the month-gift column when there is no month gift or MonthGiftPriceUse is not 0.
        if (!LMonthGiftManager.GetHasMonthGift() || LMonthGiftManager.MonthGiftPriceUse != 0)
        {
            columns[GiftMonthShowPostion].SetActive(false);
        }
    }

	void OnButtonClick(GameObject go)
	{
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Btn_Back);

		for(int i = 0; i < btnBuyTF.Length;i++)
		{
			if(go == btnBuyTF[i].gameObject)
			{
				BtnBuy(i);
				return;
			}
		}
	}

	public void BtnBuy(int index)
	{
		if(this.curSdkId[index][1] == 1)//1代表已经被购买过了
			return;
		
		int sdkId = this.curSdkId[index][0];
        // Month-gift ids go through LMonthGiftManager; all other ids open their own panel via
        // ShowGift.
        if (sdkId == 57 || sdkId == 58 || sdkId == 59 || sdkId == 60)
        {
            LMonthGiftManager.OnBuyMonthGiftButtonClick();
        }
        else
        {
            ShowGift(sdkId);
        }
	}

	private void ShowColumns()
	{
		for(int i = 0;i < columns.Length;i++)
		{
			columns[i].SetActive(true);
		}
	}

    private void ShowGift(int itemId)
    {
        // Each panel receives ShowDetials as its callback, so the layout is rebuilt to reflect any
        // purchase; ids without a case open nothing.
        switch (itemId)
        {
            case 45:
                Data.self.ShowGiftRole1CJ(false, () =>
				{
						ShowDetials();
				});
                break;
            case 46:
                Data.self.ShowGiftRole2WD(false, () =>
				{
						ShowDetials();
				});
                break;
            case 48:
                PanelGiftQGLW.OpenPanel(()=>{
                    ShowDetials();
                });
                break;
            case 47:
                PanelGiftYSQ.OpenPanel(() =>
                {
                    ShowDetials();
                });
                break;
            case 6:
                PanelVip_Gold.OpenPanel(false, () =>
                {
                    ShowDetials();
                });
                break;
            case 7:
                PanelVip_Diamond.OpenPanel(false, () =>
                {
                    ShowDetials();
                });
                break;

		    case 56:
                PanelGiftLHQ.OpenPanel(() =>
                {
                    ShowDetials();
                });
                break;
        }
    }

    private void SetMonth()
    {
        // The four-tier month card picks its texture and id from MonthGiftPriceUse: values 0, 1
        // and 2 map to ids 58, 59 and 60, and any other value keeps the id already in slot 7.
        // Every other card type uses id 57 and textureForCM.
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.四档月卡)
        {
            itemImgSprs[7] = texturesForCU[LMonthGiftManager.MonthGiftPriceUse];
            if (LMonthGiftManager.MonthGiftPriceUse == 0)
            {
                buyItemIds[7] = 58;
            }
            else if (LMonthGiftManager.MonthGiftPriceUse == 1)
            {
                buyItemIds[7] = 59;
            }
            else if (LMonthGiftManager.MonthGiftPriceUse == 2)
            {
                buyItemIds[7] = 60;
            }
        }
        else
        {
            buyItemIds[7] = 57;
            itemImgSprs[7] =  textureForCM;
        }
    }




}
