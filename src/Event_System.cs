/*
 * Runs a rest-or-shop station in a shelter, chosen by Is_Fire. Start either lights the fire events
 * or prices the shop and draws up to three unsold items into the display slots. The trigger
 * callbacks mark the player as inside, and Update then turns a Jump press into Rest or Shop.
 * Update also moves the shop cursor. The static Shopping, Resting, Story_Progress and
 * Selled_HowMuch values are shared with other scripts. Level_Manager.Selled_Item holds which items
 * are already sold across shops.
 */
using System.Xml;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Event_System : MonoBehaviour {
	public BoxCollider2D[]	 Collider4Player;
	public MeshRenderer		Text;
	public SpriteRenderer	  SR;
	private Transform		  My_Transform;
	private Animator		   ANIME;
	public Animator			Story_ANIME;
	public Animator			Shop_ANIME;
	public Animator			Shop_Trigger;
	public GameObject[]		Event_Object;
	public SpriteRenderer	  Buroka_Fire;
	public SpriteRenderer	  Buroka_Shop;
	public SpriteRenderer		DsSword;
	public bool				Is_Fire;
	public bool				Is_First;
	/// <summary>
	/// Story_Progress is static, so every fire shelter reads the same story position when choosing
	/// between Continue and Next.
	/// </summary>
	public static int		  Story_Progress;
	/// <summary>
	/// Counts Jump presses during one rest. Stand_Up resets it to 0.
	/// </summary>
	public int				  Press_Progress;
	public static bool		  Shopping;
	public static bool		  Resting;
	/// <summary>
	/// The shop cursor runs from 0 to 3. 0 is Exit, and 1–3 select ANIME_Sprite[Shop_Int - 1] and
	/// SellingItem[Shop_Int - 1].
	/// </summary>
	public int				  Shop_Int;
	public TextMesh			 Des_Text;
	public SpriteRenderer[]	 ANIME_Sprite;
	private Sprite[]			ItemSprite;
	public int				  ItemPrice;
	/// <summary>
	/// The price multiplier grows after each purchase. From 1 it becomes 1.8, then 2.8, then 3.8.
	/// </summary>
	public float				ItemPrice_Times = 1;
	public bool[]			   Selled;
	public static int		   Selled_HowMuch;
	public int[]				SellingItem = new int[3] { 111, 222, 333 };
	public int				  Draw_Times;
	public bool				 TriggerED;
	XmlDocument doc = new XmlDocument ();
	bool FirstTimeBuy = true;
	void Start () {
		My_Transform = transform;
		if (!Is_Fire)
		{
			doc.LoadXml (Resources.Load<TextAsset> ("Xmls/Shop").text);
			// Level 10 adds a flat 500, and other levels add 100 per level above 1. If Item_Price
			// were 100, level 3 would give 300.
			if (Level_Manager.Level == 10) {
				ItemPrice = int.Parse (doc.SelectSingleNode ("root").SelectSingleNode ("Item_Price").InnerText) + 500;
			} else {
				ItemPrice = int.Parse (doc.SelectSingleNode ("root").SelectSingleNode ("Item_Price").InnerText) + ((Level_Manager.Level - 1) * 100);
			}
			Event_Object [1].SetActive (true);
			if (Random.Range (0, 10) == 0)
			{
				Buroka_Shop.enabled = true;
			}
			ItemSprite = Shop_Manager.Instance.Selling_Sprites;
			// Copies the shared sold flags into a local array. The first purchase then hands this
			// array back to Level_Manager.Selled_Item.
			Selled = new bool[ItemSprite.Length];
			for (int i = 0 ; i < ItemSprite.Length ; i++)
			{
				Selled [i] = Level_Manager.Selled_Item [i];
			}
			// Never draws more items than remain unsold. With 10 sprites and 8 sold, only 2 slots
			// are filled.
			Draw_Times = (ItemSprite.Length - Selled_HowMuch) > 3 ? 3 : (ItemSprite.Length - Selled_HowMuch);
			for (int i = 0 ; i < Draw_Times ; i++)
			{
				// Each slot redraws until its item is unsold and differs from the earlier slots.
				SellingItem [i] = Random.Range (0, ItemSprite.Length);
				if (i == 0)
				{
					while (Selled [SellingItem [0]])
					{
						SellingItem [0] = Random.Range (0, ItemSprite.Length);
					}
				}  else if (i == 1)
				{
					while ((SellingItem [1] == SellingItem [0]) || (Selled [SellingItem [1]]))
					{
						SellingItem [1] = Random.Range (0, ItemSprite.Length);
					}
				}  else if (i == 2)
				{
					while ((SellingItem [2] == SellingItem [0]) || (SellingItem [2] == SellingItem [1]) || (Selled [SellingItem [2]]))
					{
						SellingItem [2] = Random.Range (0, ItemSprite.Length);
					}
				}
			}
			for (int i = 0 ; i < Draw_Times ; i++)
			{
				ANIME_Sprite [i].sprite = ItemSprite [SellingItem [i]];
			}
		}  else
		{
			Event_Object [0].SetActive (true);
			if (Random.Range (0, 10) == 0)
			{
				Buroka_Fire.enabled = true;
			}
			if (Random.Range (0, 20) == 0)
			{
				DsSword.enabled = true;
			}
		}
	}
	void OnTriggerEnter2D (Collider2D COL)
	{
		if (COL.gameObject.CompareTag ("Player"))
		{
			SR.enabled = true;
			Text.enabled = true;
			Player_Control.Event_Trigger = true;
			TriggerED = true;
		}
	}
	void OnTriggerExit2D (Collider2D COL)
	{
		if (COL.gameObject.CompareTag ("Player"))
		{
			SR.enabled = false;
			Text.enabled = false;
			Player_Control.Event_Trigger = false;
			TriggerED = false;
		}
	}
	// Update is called once per frame
	void Update () {
		if (Shopping || Resting)
		{
			Text.enabled = false;
		}
		// Event_Trigger is shared by every trigger, so a shelter answers only while its own is entered.
		if ((CrossPlatformInputManager.GetButtonDown ("Jump") && Player_Control.Event_Trigger && TriggerED))
		{
			// Turns the player to face the same way as the shelter before the event starts.
			Player_Control.PlayerTransform.localScale = new Vector3 (My_Transform.localScale.x, Player_Control.PlayerTransform.localScale.y, 1);
			if (Is_Fire)
			{
				Rest ();
			} else
			{
				Shop ();
			}
		}
		if (Shopping && TriggerED)
		{
			if (CrossPlatformInputManager.GetButtonDown ("Left"))
			{
				// Left wraps from Exit (0) to slot 3, and Right below wraps from 3 back to 0.
				if (Shop_Int > 0)
				{
					Shop_Int--;
				} else
				{
					Shop_Int = 3;
				}
				Shop_ANIME.SetInteger ("Which", Shop_Int);
				if (Shop_Int == 0)
				{
					Des_Text.text = "Exit";
				} else
				{
					// A slot whose sprite was cleared by a purchase shows "sold out" instead of
					// looking up its item text.
					if (ANIME_Sprite [Shop_Int - 1].sprite == null)
					{
						Des_Text.text = "sold out";
					}  else
					{
						// Builds the sign text from the Item_Namae and Item_Des nodes named "a"
						// plus the item index, with the current price in between.
						Des_Text.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText +
							"  <color=white><size=30>" + ItemPrice + "S" + doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText + "</size></color>";
					}
				}
				Shop_Manager.Instance.PlaySE_UISelect ();
			}
			if (CrossPlatformInputManager.GetButtonDown ("Right"))
			{
				if (Shop_Int < 3)
				{
					Shop_Int++;
				} else
				{
					Shop_Int = 0;
				}
				Shop_ANIME.SetInteger ("Which", Shop_Int);
				if (Shop_Int == 0)
				{
					Des_Text.text = "Exit";
				} else
				{
					//點東西 告示版顯示關於東西的資訊
					if (ANIME_Sprite [Shop_Int - 1].sprite == null)
					{
						Des_Text.text = "sold out";
					} else
					{
						Des_Text.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText + 
							"  <color=white><size=30>" + ItemPrice + "S" + doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText + "</size></color>";
					}
				}
				Shop_Manager.Instance.PlaySE_UISelect ();
			}
		}
	}
	void Shop ()
	{
		// The first press opens the shop on the middle slot. While shopping, a press exits on slot
		// 0 or otherwise tries to buy.
		if (!Shopping)
		{
			// The player colliders are enabled while the shop is open and disabled again on exit.
			for (int i = 0 ; i < Collider4Player.Length ; i++)
			{
				Collider4Player [i].enabled = true;
			}
			Shop_ANIME.Play ("Select_2");
			Shop_ANIME.SetInteger ("Which", 2);
			Shop_Int = 2;
			if (ANIME_Sprite [Shop_Int - 1].sprite != null)
			{
				Des_Text.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText + 
					"  <color=white><size=30>" + ItemPrice + "S" + doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Shop_Int - 1]).InnerText + "</size></color>";
			} else
			{
				Des_Text.text = "sold out";
			}
			Shopping = true;
		}  else
		{
			if (Shop_Int == 0)
			{
				Shop_ANIME.Play ("Idle");
				Shopping = false;
				Text.enabled = true;
				for (int i = 0 ; i < Collider4Player.Length ; i++)
				{
					Collider4Player [i].enabled = false;
				}
				Shop_Manager.Instance.PlaySE_UIEnter ();
			} else
			{
				// A purchase needs the slot not yet sold and Gem_Have at least ItemPrice.
				// Otherwise the press does nothing.
				if (ANIME_Sprite [Shop_Int - 1].sprite != null && Player_Status.Gem_Have >= ItemPrice)
				{					
					Selled [SellingItem [Shop_Int - 1]] = true;
					Level_Manager.Selled_Item = Selled;
					ANIME_Sprite [Shop_Int - 1].sprite = null;
					Player_Status.Gem_Have -= ItemPrice;
					// Recomputes the price from the base and level bonus times the new multiplier,
					// rounded up. A base-plus-bonus of 300 gives 540 after the first buy and 840
					// after the second.
					ItemPrice_Times += ItemPrice_Times > 1 ? 1 : 0.8f;
					// As in Start, level 10 keeps the flat base plus 500 and other levels add 100 per
					// level.
					ItemPrice = Mathf.CeilToInt ((int.Parse (doc.SelectSingleNode ("root").SelectSingleNode ("Item_Price").InnerText) + (Level_Manager.Level == 10 ? 500 : (Level_Manager.Level - 1) * 100)) * ItemPrice_Times);
					ComponentGetter.HayUI.GemKoRe_Refresh ();
					Des_Text.text = "sold out";
					Shop_Trigger.SetTrigger ("Buy");
					ComponentGetter.HayUI.ScreenLight_Refresh (false);
					// Some item indices act at once. Item 5 refills HP, item 6 raises max HP by 2,
					// and item 8 sets bullets to 2. Item 12 lowers SkillPow_Full by 3 unless skill
					// 4 is selected.
					if (SellingItem [Shop_Int - 1] == 5)
					{
						if (Player_Status.Player_HP_Max != Player_Status.Player_HP)
						{
							ToolBox.Plus_Something (0, Player_Status.Player_HP_Max - Player_Status.Player_HP);
						}
						Player_Status.Player_HP = Player_Status.Player_HP_Max;
						ComponentGetter.HayUI.HP_Refresh ();
					}  else if (SellingItem [Shop_Int - 1] == 6)
					{
						Player_Status.Player_HP_Max += 2;
						ComponentGetter.HayUI.HP_Refresh ();
					}  else if (SellingItem [Shop_Int - 1] == 8)
					{
						Player_Control.Bullet_Max = 2;
						Player_Control.Bullet_Count = 2;
						ComponentGetter.HayUI.AttackTime_Refresh ();
					}  else if (SellingItem [Shop_Int - 1] == 12 && Player_Skill.Select_Skill != 4)
					{
						Player_Skill.SkillPow_Full -= 3;
						ComponentGetter.HayUI.Skill_Refresh ();
					}
					ComponentGetter.PauseP.Necklace_Add (Shop_Manager.Instance.Selling_Sprites [SellingItem [Shop_Int - 1]]);
					// The slot's index is overwritten after the necklace gets its sprite, so that
					// order must stay.
					SellingItem [Shop_Int - 1] = 898;
					Selled_HowMuch++;
					Shop_Manager.Instance.PlaySE_Buy ();
					if (FirstTimeBuy)
					{
						Shop_Manager.Instance.PlaySE_SacrificeTrigger ();
						FirstTimeBuy = false;
					}
                }
			}
		}
	}
	void Rest ()
	{
		// The first press sits the player down and starts the story. Later presses advance the
		// story or stand the player up.
		if (!Resting)
		{
			// Heals 2 only on the first rest at this shelter, because Is_First then stays true.
			if (!Is_First)
			{
				ComponentGetter.PC.HP_Change (2);
				ComponentGetter.HayUI.ScreenLight_Refresh (false);
				ToolBox.Plus_Something (0, 2);
				Is_First = true;
			}
			for (int i = 0 ; i < Collider4Player.Length ; i++)
			{
				Collider4Player [i].enabled = true;
			}
			Player_Control.ANIME.Play ("Rest");
			Story_ANIME.Play ("Story_1_1");
			Story_ANIME.SetInteger ("Progress", Story_Progress);
			Resting = true;
		}  else
		{
			Press_Progress++;
			// While the story state is not tagged END, every press just fires Next.
			if (Story_ANIME.GetCurrentAnimatorStateInfo (0).IsTag ("END"))
			{
				// At press 2, 5 or 7 the story continues only if Story_Progress is past 1, 2 or 3.
				// Otherwise, and at every other press count, the player stands up.
				switch (Press_Progress)
				{
					case 2:
						if (Story_Progress > 1)
						{
							Story_ANIME.SetTrigger ("Continue");
						}  else
						{
							Story_ANIME.SetTrigger ("Next");
							Stand_Up ();
						}
						break;
					case 5:
						if (Story_Progress > 2)
						{
							Story_ANIME.SetTrigger ("Continue");
						}  else
						{
							Story_ANIME.SetTrigger ("Next");
							Stand_Up ();
						}
						break;
					case 7:
						if (Story_Progress > 3)
						{
							Story_ANIME.SetTrigger ("Continue");
						}  else
						{
							Story_ANIME.SetTrigger ("Next");
							Stand_Up ();
						}
						break;
					default:
						Story_ANIME.SetTrigger ("Next");
						Stand_Up ();
						break;
				}
			} else
			{
				Story_ANIME.SetTrigger ("Next");
			}
		}
	}
	/// <summary>
	/// Ends a rest and restores the prompt. It clears Press_Progress so the next rest counts from
	/// zero.
	/// </summary>
	public void Stand_Up ()
	{
		Player_Control.ANIME.Play ("StandUp");
		Resting = false;
		Text.enabled = true;
		Press_Progress = 0;
		for (int i = 0 ; i < Collider4Player.Length ; i++)
		{
			Collider4Player [i].enabled = false;
		}
	}
}
