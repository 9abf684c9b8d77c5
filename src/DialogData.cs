using UnityEngine;

[System.Serializable]
public class DialogItem
{
	public string[] textItems;
}

[CreateAssetMenu(menuName = "DialogAsset", fileName = "dialog.asset")]
public class DialogData : ScriptableObject
{

	public TextAsset[] textAssets;

	[Header ("0-й элемент не используем, строки диалога начинаются с 1-й")]

	//*****************************************************************************************
	// <summary> главный массив -  содержит все тексты </summary>
	public DialogItem[] dialogItems;     
	//*****************************************************************************************            

	//*****************************************************************************************
	[Header ("treu - фраза героя  false - фраза персонажа")]
	// <summary> массив показывает кто какие реплики говорит  True - герой, False - другие персонажи </summary>
	public bool[] itemMaster;  
	//*****************************************************************************************
		
	// <summary> вспомогательная шняга сразу полотенце для текстов </summary>
	public string[][] tempText;

	// <summary> количество языков в дата ассете </summary>
	public int langCount;

	// <summary> количество элементов в главном массиве главном массиве </summary>
	public int dialogItemCount;
	
	[Header ("Изменить значение чтобы все сохранилось!!!!!!!!!!!")]
	public int changeMeToSave = 2;

	public void initTextAssets()
	{
		// One slot per MenuMain.languages value. The slot order must match the index returned by
		// getCurrLang.
		langCount = System.Enum.GetValues(typeof(MenuMain.languages)).Length;

		// Replaces the array, so any assets assigned earlier are dropped.
		textAssets = new TextAsset[langCount];	
	}

	//*****************************************************************************************
	// <summary> Сделать главный массив - читать из текстовика - он у каждого языка свой. только 1 раз при запуске</summary>
	public void initDialogItems()
	{
		// <summary> делим с этим на строки </summary>
		string splitChar = "\n";

		char[] splChar = splitChar.ToCharArray();

		tempText = new string[langCount][];

		for (int i=0; i<langCount; i++)
			tempText[i] = textAssets[i].text.Split (splChar);


		// <summary> Количество строк в текстовике (с учетом  - вариантов ответа раздела) </summary>
		dialogItemCount = tempText [0].Length;


		// <summary> увеличили на 1 потому что будем пропускать 0й элемент </summary>
		dialogItemCount++;     

		dialogItems = new DialogItem[dialogItemCount];

		// <summary>  0-й элемент не используем, строки диалога начинаются с 1-й </summary>
		dialogItems [0] = new DialogItem ();

		// Item i holds line i-1, so 5 lines give items 1..5 and an array of 6.
		for (int i=1; i<dialogItemCount; i++) 
		{
			dialogItems [i] = new DialogItem();

			dialogItems [i].textItems = new string[langCount];

			for (int j=0; j<langCount; j++)
				dialogItems [i].textItems [j] = tempText [j][i-1];	
		}
	}


	// <summary> вспомогательная шняга в Неделимом варианте</summary>
	public void  initOtherParams()
	{
		// Must run after initDialogItems. Every entry starts false, so each line counts as a
		// character's line until it is set.
		itemMaster = new bool[dialogItemCount];  
	}
		
		
}
//*****************************************************************************************
