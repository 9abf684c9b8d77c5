using UnityEngine;

[System.Serializable]
public class SaveSlotState  {
	public int isEmpty = 0;
	public int zoneInd = 0;
	public int enemieType = 0;
	public int difficulty = 0;
    public int enemieKillCount=0;
    public int progress=0;				// 0- замочка закрыта, можно обнулять
										// 1- замочка закрыта, нельзя обнулять
										// 2- замочка открыта, завершена
}
