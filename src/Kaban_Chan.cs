/*
 * Runs a three-slot shop that the player opens by standing in its trigger and pressing Jump. Start
 * loads item texts from an XML resource and the main save, then rolls three item ids. Update moves
 * a cursor Bag_Int over 0 to 3, where 0 is exit and 1 to 3 index SellingItem and ANIME_Sprite at
 * Bag_Int - 1. Buying spends Prepare_Have, raises Cost, applies the item and writes a quick save.
 */
using UnityEngine;
using System.Xml;
using UnityStandardAssets.CrossPlatformInput;

public class Kaban_Chan : MonoBehaviour
{
	public int Cost = 1;

	public Animator ANIME;
	public BoxCollider2D[] Collider4Player;
	public MeshRenderer Text;
	public SpriteRenderer SR;

	public int Bag_Int;
	public static bool Bagging;

	public bool TriggerED;
	public TextMesh Text_Name;
	public TextMesh Text_Des;
	public TextMesh Text_Prepare;
	public SpriteRenderer[] ANIME_Sprite;
	/// <summary>
	/// Ids of 100 or more mark a slot as unavailable; a purchase sets 898.
	/// </summary>
	public int[] SellingItem = { 333, 666, 999 };

	private XmlDocument doc = new XmlDocument ();
	private GameSave sav = new GameSave ();

	void Start ()
	{
		// The quick save is cleared at start; each purchase below writes it again.
		PlayerPrefs.DeleteKey ("QuickSave");
		doc.LoadXml (Resources.Load<TextAsset> ("Xmls/Shop").text);
		// An empty string means there is no main save, so the default GameSave is kept.
		if (PlayerPrefs.GetString ("MainSave") != "") {
			sav = ToolBox.DoLoad ("MainSave");
		}
		Text_Prepare.text = "<color=#9AF7FFFF>have : </color>" + sav.Prepare_Have;
		Draw_Item ();
	}

	void OnTriggerEnter2D (Collider2D COL)
	{
		if (COL.gameObject.CompareTag ("Player")) {
			SR.enabled = true;
			Text.enabled = true;
			Player_Control.Event_Trigger = true;
			TriggerED = true;
		}
	}

	void OnTriggerExit2D (Collider2D COL)
	{
		if (COL.gameObject.CompareTag ("Player")) {
			SR.enabled = false;
			Text.enabled = false;
			Player_Control.Event_Trigger = false;
			TriggerED = false;
		}
	}


	void Update ()
	{
		if (TriggerED) {
			if (Bagging) {
				Text.enabled = false;
			} else {
				Text.enabled = true;
			}
			if (CrossPlatformInputManager.GetButtonDown ("Jump")) {
				// Event_Trigger must still be set. Opening enables the player colliders and starts
				// on the middle slot, Bag_Int 2.
				if (Player_Control.Event_Trigger && !Bagging) {
					for (int i = 0; i < Collider4Player.Length; i++) {
						Collider4Player [i].enabled = true;
					}
					Bag_Int = 2;
					Bagging = true;
					ANIME.Play ("Select_2");
					ANIME.SetInteger ("Which", 2);
					Text_Prepare.text = "<color=#9AF7FFFF>have : </color>" + sav.Prepare_Have;
					// A slot is sold out when its sprite is cleared or its id is 100 or more.
					// Otherwise name and description come from nodes "a" plus the id under
					// Item_Namae and Item_Des, e.g. id 7 reads a7.
					if (ANIME_Sprite [Bag_Int - 1].sprite == null || SellingItem [Bag_Int - 1] > 100) {
						Text_Name.text = "sold out";
						Text_Des.text = "";
					} else {
						Text_Name.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText + "  <size=30><color=white>Cost : " + Cost + "</color></size>";
						Text_Des.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText;
						Shop_Manager.Instance.PlaySE_UIEnter ();
					}
				} else if (Bagging) {
					// Pressing Jump on slot 0 closes the shop and disables the colliders again.
					if (Bag_Int == 0) {
						ANIME.Play ("Shelter_Idle");
						Bagging = false;
						Text.enabled = true;
						for (int i = 0; i < Collider4Player.Length; i++) {
							Collider4Player [i].enabled = false;
						}
					} else {
						// A purchase needs an unsold slot and Prepare_Have of at least Cost. Cost
						// rises after each buy: with Cost 1 and 3 in hand, two buys cost 1 then 2
						// and leave 0.
						if (ANIME_Sprite [Bag_Int - 1].sprite != null && sav.Prepare_Have >= Cost) {
							sav.Prepare_Have -= Cost;
							Text_Prepare.text = "<color=#9AF7FFFF>have : </color>" + sav.Prepare_Have;
							Cost += 1;
							Level_Manager.Selled_Item [SellingItem [Bag_Int - 1]] = true;
							ANIME_Sprite [Bag_Int - 1].sprite = null;
							Text_Name.text = "sold out";
							Text_Des.text = "";
							ComponentGetter.HayUI.ScreenLight_Refresh (false);
							// Ids 6, 8 and 12 change stats here: 6 adds 2 to max HP, 8 allows two
							// bullets, and 12 lowers SkillPow_Full by 3 unless Select_Skill is 4.
							if (SellingItem [Bag_Int - 1] == 6) {
								Player_Status.Player_HP_Max = Player_Status.Player_HP_Max + 2;
								ComponentGetter.HayUI.HP_Refresh ();
							} else if (SellingItem [Bag_Int - 1] == 8) { //Double Bullet
								Player_Control.Bullet_Max = 2;
								Player_Control.Bullet_Count = 2;
								ComponentGetter.HayUI.AttackTime_Refresh ();
							} else if (SellingItem [Bag_Int - 1] == 12 && Player_Skill.Select_Skill != 4) {
								Player_Skill.SkillPow_Full = Player_Skill.SkillPow_Full - 3;
								ComponentGetter.HayUI.SkillCharge_Refresh ();
							}
							ComponentGetter.PauseP.Necklace_Add (Shop_Manager.Instance.Selling_Sprites [SellingItem [Bag_Int - 1]]);
							// LoadSprite skips ids of 100 or more, so this slot's cleared sprite
							// stays empty.
							SellingItem [Bag_Int - 1] = 898;
							Event_System.Selled_HowMuch++;
							LoadSprite ();
							ToolBox.DoSave ("QuickSave", sav);
							Shop_Manager.Instance.PlaySE_Buy ();
						}
					}
				}
			}
			if (Bagging) {
				if (CrossPlatformInputManager.GetButtonDown ("Left")) {
					// Left and Right wrap over positions 0 to 3: Left from 0 goes to 3, Right from
					// 3 goes to 0.
					if (Bag_Int > 0) {
						Bag_Int -= 1;
					} else {
						Bag_Int = 3;
					}
					ANIME.SetInteger ("Which", Bag_Int);
					if (Bag_Int == 0) {
						Text_Name.text = "Exit";
					} else {
						if (ANIME_Sprite [Bag_Int - 1].sprite == null || SellingItem [Bag_Int - 1] > 100) {
							Text_Name.text = "sold out";
							Text_Des.text = "";
						} else {
							Text_Name.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText + "  <size=30><color=white>Cost : " + Cost + "</color></size>";
							Text_Des.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText;
						}
					}
					Shop_Manager.Instance.PlaySE_UISelect ();
				}
				if (CrossPlatformInputManager.GetButtonDown ("Right")) {
					if (Bag_Int < 3) {
						Bag_Int += 1;
					} else {
						Bag_Int = 0;
					}
					ANIME.SetInteger ("Which", Bag_Int);
					if (Bag_Int == 0) {
						Text_Name.text = "Exit";	
					} else {
						if (ANIME_Sprite [Bag_Int - 1].sprite == null || SellingItem [Bag_Int - 1] > 100) {
							Text_Name.text = "sold out";
							Text_Des.text = "";
						} else {
							Text_Name.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Namae").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText + "  <size=30><color=white>Cost : " + Cost + "</color></size>";
							Text_Des.text = doc.SelectSingleNode ("root").SelectSingleNode ("Item_Des").SelectSingleNode ("a" + SellingItem [Bag_Int - 1]).InnerText;
						}

					}
					Shop_Manager.Instance.PlaySE_UISelect ();
				}
			}
		}
	}

	void Draw_Item ()
	{
		// Draws three distinct ids from 0 to Selling_Sprites.Length - 1 and redraws duplicates and
		// id 5. Selling_Sprites needs at least three entries, or the redraw loops never end.
		for (int i = 0; i < 3; i++) {
			SellingItem [i] = Random.Range (0, Shop_Manager.Instance.Selling_Sprites.Length);
			if (i == 0) {
				while (SellingItem[0] == 5) {
					SellingItem [i] = Random.Range (0, Shop_Manager.Instance.Selling_Sprites.Length);
				}
			} else if (i == 1) {
				while (SellingItem [i] == SellingItem [i - 1] || SellingItem[i] == 5) {
					SellingItem [i] = Random.Range (0, Shop_Manager.Instance.Selling_Sprites.Length);
				}
			} else if (i == 2) {
				while (SellingItem [i] == SellingItem [i - 1] || SellingItem [i] == SellingItem [i - 2] || SellingItem[i] == 5) {
					SellingItem [i] = Random.Range (0, Shop_Manager.Instance.Selling_Sprites.Length);
				}
			}
		}
		LoadSprite ();
		// Writes the loaded or default save back under MainSave.
		ToolBox.DoSave ("MainSave", sav);

	}

	void LoadSprite ()
	{
		for (int i = 0; i < 3; i++) {
			// Only ids below 100 have a sprite to show.
			if (SellingItem [i] < 100) {
				ANIME_Sprite [i].sprite = Shop_Manager.Instance.Selling_Sprites [SellingItem [i]];
			}
		}
	}
}
