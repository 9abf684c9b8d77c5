/*
 * Holds item ids and inspector-set references for an inventory UI. The class has no methods, so
 * other code must read and drive these fields.
 */
using UnityEngine;

public class InventoryS1 : MonoBehaviour 
{
	
	/// <summary>
	/// Ids run from 1 to 22 with no gaps, leaving 0 free. They are static readonly rather than
	/// const, so they can't be used as switch case labels.
	/// </summary>
	public static readonly int inv_Knife = 1;
	public static readonly int inv_Key1 = 2;
	public static readonly int inv_Otvertka = 3;
	public static readonly int inv_Key2 = 4;
	public static readonly int inv_Antenna = 5;
	public static readonly int inv_Battery = 6;
	public static readonly int inv_Ruchag1 = 7;
	public static readonly int inv_Mug = 8;
	public static readonly int inv_Glass2 = 9;
	public static readonly int inv_Glass3 = 10;
	public static readonly int inv_Spanner = 11;
	public static readonly int inv_Kulon1 = 12;
	public static readonly int inv_Kran = 13;
	public static readonly int inv_MugWater = 14;
	public static readonly int inv_Kulon2 = 15;
	public static readonly int inv_Detal1 = 16;
	public static readonly int inv_Key3 = 17;
	public static readonly int inv_Kirk = 18;
	public static readonly int inv_Detal2 = 19;
	public static readonly int inv_Detal3 = 20;
	public static readonly int inv_Fomka = 21;
	public static readonly int inv_Detal4 = 22;
	
    public GameObject Sound_Manager_S1;
	
	
	public GameObject MainCamera;

	public int KakoiPredmetVruke;
	public int[] Znach;
	public int[] SaveZnachMassiv;
	/// <summary>
	/// Slots, Images, Images1 and MassivImgVruke are separate arrays, kept in step only by how they
	/// are filled in the inspector.
	/// </summary>
	public GameObject[] Slots;
	public GameObject[] Images;
	public GameObject[] Images1;
	public GameObject[] MassivImgVruke;
	
	public GameObject[] Clones;
	
	public GameObject Lupa;
	public GameObject Quad, Quad2;
	
	
	public GameObject AllPanelPredmets;
	
	/// <summary>
	/// These two are private and not serialized, so the inspector doesn't set them.
	/// </summary>
	GameObject CANVAS;
	GameObject PanelInventory;
	
	public GameObject ImgPodsvetkaPredVruke, ImgOpenInv, ImgCloseInv;
	
	public bool StateSlot;
	bool StateBtnMenu;
	public bool StateBtnInventory;
	
	public GameObject PanelPredmetu;
	public GameObject Podsk2Alfa, Podsk4Alfa1, Podsk4Alfa2, Podsk4Alfa3, Podsk4Alfa4;
	public GameObject PodskRuchagi;
	public GameObject PodskGrafiti, PanelGame8;
	
}
