/*
 * Keeps each slot's game state in memory and in PlayerPrefs: one integer per gameStates entry, the
 * hero's position, posture and alive flag, and a list of enemy positions. initStatesOnCurrGameSlot
 * picks the slot and loads every state, defaulting to 1, and it must run before the state getters
 * and setters because it creates the arrays they index. Keys are a name followed by the slot
 * number, so the slots sit side by side in PlayerPrefs, and deleteSlot removes one slot by
 * rebuilding the same keys. setGameStateValue updates memory, may save, and raises an event named
 * by the state's index. Temporary values can be swapped in and restored through prevValue without
 * saving or raising events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so Unity can show the public debugVal array in the inspector; Update copies each
/// state's key and value into it every frame.
/// </summary>
[System.Serializable]
public class tempValToDebug{
	public int val;
	public string name;
}
/// <summary>
/// One per gameStates entry. propName holds the PlayerPrefs key, which is the enum name followed by
/// the slot number; prevValue keeps the value that setTempGameStateValue replaced and starts at 1.
/// </summary>
public class GameStateValue{
	public int propValue;
	public string propName;
	public int prevValue=1;
}
/// <summary>
/// Cache for the current slot's hero data; the getters return these fields when no key is saved, so
/// an unsaved slot reports sitOrStand 1, isAlive 1 and position 0,0,0.
/// </summary>
public class HeroPosition{
	public float posX;
	public float posY;
	public float posZ;
	public int sitOrStand=1;
	public int isAlive=1;
}
/// <summary>
/// One entry of the enemy list; enemieName is the key part that ties the entry to its saved
/// position and type.
/// </summary>
public class EnemiePosition{
	public int isEmpty;
	public string enemieName;
	public int enemieType;
	public float enemiePosX;
	public float enemiePosY;
	public float enemiePosZ;
}
public class GameStates : MonoBehaviour {
	
	public static GameStates Instance;
	/// <summary>
	/// Slot number appended to every key; it is set by initStatesOnCurrGameSlot and is 0 before
	/// that.
	/// </summary>
	private int currGameSlot;
	private int gameStatesEnumLength;
	/// <summary>
	/// Indexed by the integer value of a gameStates entry; it is created in
	/// initStatesOnCurrGameSlot, so the getters and setters below need that call first.
	/// </summary>
	private GameStateValue[] gameStatesValue;
	public tempValToDebug[] debugVal;
	/// <summary>
	/// Each entry's integer value is both its index into gameStatesValue and the name of the event
	/// raised when it changes. Unity saves enum fields set in the inspector as integers, so
	/// inserting an entry shifts the state that every later field points to. Saved keys use the
	/// entry's name instead.
	/// </summary>
	public enum gameStates{//добавляем состояния в конец при добавлении
		//0
		doorStete1,
		doorStete2,
		//2
		doorStete3,
		//3
		doorStete4,
		doorStete5,
		doorStete6,
		//6
		doorStete7,
		doorStete8,
		//8
		doorStete9,
		doorStete10,
		doorStete11,
		doorStete12,
		//12
		doorStete13,
		//13
		doorStete14,
		//14
		doorStete15,
		doorStete16,
		doorStete17,
		//17
		doorStete18,
		doorStete19,
		//19
		doorStete20,
		doorStete21,
		//21
		doorStete22,
		doorStete23,
		//23
		doorStete24,
		//24
		doorStete25,
		//25
		doorStete26,
		//26
		doorStete27,
		doorStete28,
		//28
		doorStete29,
		doorStete30,
		//30
		doorStete31,
		doorStete32,
		//32
		doorStete33,
		doorStete34,
		//34
		doorStete35,
		//35
		doorStete36,
		doorStete37,
		//37
		doorStete38,
		//38
		matrac_1,
		//39
		hleb_1,
		//40
		reshetka1_1,
		//41 - обязательно после панели с книгами чтобы можно быть показать позже
		showPanelKniga1,
		//42
		detal3State,
		//43 - обязательно после панели с книгами чтобы можно быть показать позже
		showPanelKniga2,
		//44 - обязательно после панели с книгами чтобы можно быть показать позже
		showPanelKniga3,
		//45
		yashik3krutilki_Tumba4_Door2,
		//46
		sunduk3_otv,
		//47
		shkaf1_antena,
		//48
		antenaState,
		//49
		yashikPyatnashki_Tumba4_Door3,
		//50
		Tumba1_Door_Richag,
		//51
		richagDoor2_State,
		//52
		Tumba1_yash1_State,
		//53
		detal2State,
		//54
		krujkaState,
		//55
		Tumba_2_door2_gaechniuKluch,
		//56
		gaechnKluchState,
		//57
		kranState,
		//58
		kaminState,
		//59
		skelet1KaminState,
		//60
		sunduk2_key3,
		//61
		tvEkranState,
		//62
		Shkaf_Prohod2_State,
		//63
		canTakeKirka,
		//64
		kirkaState,
		//65
		shkafKamera2ZasovState,
		//66
		skelet2_State,
		//67 - обязательно после панели с книгами чтобы можно быть показать позже
		showPanelKniga4,
		//68
		stenaKirkaState,
		//69
		sunduk5_detZvazda_State,
		//70
		fomkaState,
		//71
		yashikFomkaState,
		//72
		fireKillState,
		//73
		kolyaKillState,
		//74
		platformaKillState,
		//75
		Tumba4_Door1,
		//76
		Tumba4_Door4,
		//77
		otvertka_State,
		//78
		batareikaState,
		//79
		key2_State,
		//80 обязательно первым для работы панелей всегда
		alwaysYes,
		//81
		Tumba1_yash2_State,
		//82
		Tumba_2_door1,
		//83
		Tumba_2_door3,
		//84
		Tumba_2_door4,
		//85
		key3_State,
		//86
		tvYashikState,
		//87
		detTreug_State,
		//88
		sunduk1_detKvadrat_State,
		//89
		Tumba_3_door1,
		//90
		Tumba_3_door2,
		//91
		Tumba_3_door3,
		//92
		Tumba_3_door4,
		//93
		key4_State,
		//94 - обязательно после панели с книгами чтобы можно быть показать позже
		shkaf2_State,
		//95
		Shkaf_Prohod_1_State,
		//96 - обязательно после панели с книгами чтобы можно быть показать позже
		doskiState,
		//97
		Panel3DetalsDet1,
		//98
		Panel3DetalsDet2,
		//99
		Panel3DetalsDet3,
		//100
		miniGameSvechiVint1,
		//101
		miniGameSvechiVint2,
		//102
		miniGameSvechiVint3,
		//103
		miniGameSvechiVint4,
		//104
		PanelKulonRotateScriptKulon1,
		//105
		PanelKulonRotateScriptKulon2,
		//106
		RotateLettersScriptzamokState,
		//107
		RotateLettersScriptcurrLetterState,
		//108
		balistatState,
		//109
		finialMiniGameSlot0State,
		//110
		finialMiniGameSlot1State,
		//111
		finialMiniGameSlot2State,
		//112
		finialMiniGameSlot3State,
		//113
		finialMiniGameText0State,
		//114
		finialMiniGameText1State,
		//115
		finialMiniGameText2State,
		//116
		finialMiniGameText3State,
		//117
		finialMiniGameKeyState,
	};

	/// <summary>
	/// Marker value that setTempGameStateValue writes in; it is static, so all instances share it.
	/// </summary>
	public static int tempGameStateValue=-1;
	/// <summary>
	/// Used to number new enemies and saved under enemieCountKey plus the slot; GetEnemiesCount
	/// reloads it from PlayerPrefs.
	/// </summary>
	private int enemieCount;
	/// <summary>
	/// Text notes for state values, one inner array per entry; the values they number start at 1,
	/// matching the default given to states with no saved key.
	/// </summary>
	public static string[][] gameStateComment = {
			new string[]{
		"1 - заблокирована(нужен ключ) ",
		"2 - разблокирована (можно открывать) ",
		"3 - открыта "
	},new string[]{
		"1 - рычаг не вставлен",
		"2 - рычаг вставлен(дверь закрыта)",
		"3 - дверь открыта(рычаг поднят)",
		"4 -дверь закрыта(рычаг опущен) ",
		"5 - дверь выбита бабайкой"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - дверь закрыта(рычаг влево)",
		"2 - дверь открыта(рычаг вправо)"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - главный выход закрыт(заблокирован)",
		"2- разблокирован можно открывать",
		"3 - главный выход открыт"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - дверь закрыта(рычаг опущен)",
		"2 - дверь открыта(рычаг поднят)",
		"3 - дверь выбита бабайкой"
	},
	new string[]{"1 - закрыта(вентиляшка_2x1)",
		"2 - открыта(вентиляшка_2x1)"
	},
	new string[]{"1 - закрыта(вентиляшка_2x2)",
		"2 - открыта(вентиляшка_2x2)"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - заблокирована(засов есть) ",
		"2 - разблокирована (засов убран) ",
		"3 - открыта "
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - проход камин закрыт",
		"2 - проход камин открыт"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта(вентиляшка_1x1)",
		"2 - открыта(вентиляшка_1x1)"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта",
		"2 - открыта"
	},
	new string[]{"1 - закрыта(вентиляшка_1x2)",
		"2 - открыта(вентиляшка_1x2)"
	},
	new string[]{"1 - закрыт",
		"2 - открыт",
		"3 - взяли нож"
	},
	new string[]{"1 - закрыт",
		"2 - открыт",
		"3 - взяли ключ"
	},
	new string[]{"1 -закрыта на замок",
		"2 - открыт замок(решетка в закр положении)",
		"3 - в окрытом положении"
	},
	new string[]{
		"1 - всегда можно показывать"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - всегда можно показывать"
	},
	new string[]{
		"1 - всегда можно показывать"
	},
	new string[]{"1 - замок закрыт(крутилки не собрали)",
		"2 - закрыт(игру собрали)",
		"3 - открыт",
		"4 - закрыт"
	},
	new string[]{"1 - замок закрыт(миниигру не собрали)",
		"2 - закрыт(игру собрали)",
		"3 - открыт",
		"4 - закрыт"
	},
	new string[]{"1 -  замок закрыт(нужен key2)",
		"2 - открыли замок",
		"3 - шкаф в открытом положении",
		"4 - шкаф в закрытом положении"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{"1 - замок закрыт(пятнашки не собрали)",
		"2 - закрыт(игру собрали)",
		"3 - открыт",
		"4 - закрыт"
	},
	new string[]{"1 -  замок закрыт(нужно собрать panelRotateLetters)",
		"2 - открыли замок",
		"3 - дверца в открытом положении",
		"4 - дверца в закрытом положении"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{"1 - закрыт(замок не собрали)",
		"2 - закрыт(игру собрали)",
		"3 - открыт",
		"4 - закрыт"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{"1 - на старом месте",
		"2 - скрутили",
		"3 - поставили на новое место",
		"4 - включили воду",
		"5 - набрали воду(взяли полную кружку, выключили воду)"
	},
	new string[]{"1 - горит(проход закрыт)",
		"2 - потушили(проход закрыт)",
		"3 - открыли проход",
		"4 - закрыли проход "
	},
	new string[]{"1 - лежит",
		"2 - предлагает кулон",
		"3 - взяли кулон"
	},
	new string[]{
		"1 - закрыт(замок не собрали)",
		"2 - закрыт(замок собрали)",
		"3 - открыт",
		"4 - закрыт"
	},
	new string[]{"1 - нет антенны(показывает помехи)",
		"2 - вставили антенну(показывает картинку)"
	},
	new string[]{"1 - закрыт(PanelKulonRotate не собрали)",
		"2 - закрыт(PanelKulonRotate собрали)",
		"3 - открыт",
		"4 -закрыт"
	},
	new string[]{
		"не используем эту переменную",
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"не используем засов"
	},
	new string[]{
		"1 - лежит",
		"2 - предлагает круг",
		"3 - показывает на проход(круг взяли)"
	},
	new string[]{
		"1 - всегда можно показывать"
	},
	new string[]{
		"1 - стоит",
		"2 - сломали"
	},
	new string[]{
		"1 - закрыт(замок не собрали)",
		"2 - закрыт(замок собрали)",
		"3 - открыт(звезду не взяли)",
		"4 - открыт (звезду взяли)",
		"5 - закрыт",
		"6 - открыт"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - закрыт",
		"2 - сломали"
	},
	new string[]{"1 - можно активировать",
		"2 - нельзя активироваит(оно активно, надо подождать пока закончит действовать)"
	},
	new string[]{"1 - можно активировать",
		"2 - нельзя активироваит(оно активно, надо подождать пока закончит действовать)"
	},
	new string[]{"1 - можно активировать",
		"2 - нельзя активироваит(оно активно, надо подождать пока закончит действовать)"
	},
	new string[]{"1 - дверца закрыта",
		"2 - дверца открыта"
	},
	new string[]{"1 - дверца закрыта",
		"2 - дверца открыта"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - всегда такое состояние, чтобы показывать панельки"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{"1 - заблокирован(PanelTV не собрали)",
		"2 - закрыт(PanelTV собрали)",
		"3 - открыт(kulon2 лежит)",
		"4 - открыт(kulon2 взяли)",
		"5 - закрыт",
		"6 - открыт без кулона"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{
		"1 - закрыт(квадрат лежит)",
		"2 - открыт(квадрат лежит)",
		"3 - открыт (квадрат взяли)",
		"4 - закрыт(нет квадрата)",
		"5 - открыт(нет квадрата)"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт"
	},
	new string[]{
		"1 - не брали",
		"2 - взяли"
	},
	new string[]{"1 -  замок закрыт(нужен key4)",
		"2 - открыли замок",
		"3 - шкаф в открытом положении",
		"4 - шкаф в закрытом положении"
	},
	new string[]{
		"1 - закрыт",
		"2 - открыт",
	},
	new string[]{
		"1 - сверху",
		"2 - упали",
	},
	new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{
			"1 - не заряжена",
			"2 - заряжена",
		},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
		new string[]{string.Empty},
	};
	HeroPosition heroPos=new HeroPosition();
	/// <summary>
	/// Key prefixes; each use appends the slot number, and the enemy keys also append the enemy
	/// name.
	/// </summary>
	string heroSitOrStand_key="heroSitOrStand_key";
	string heroIsAlive_key="heroIsAlive_key";
	string heroPosKey_x="heroPosKey_x";
	string heroPosKey_y="heroPosKey_y";
	string heroPosKey_z="heroPosKey_z";
	string enemieCountKey="enemieCountKey";
	string enemiePosKey_x="enemiePosKey_x";
	string enemiePosKey_y="enemiePosKey_y";
	string enemiePosKey_z="enemiePosKey_z";
	string enemieTypeKey="enemieTypeKey";
	string enemieNameKey="enemieNameKey";
	/// <summary>
	/// Enemy entries of the current slot held in memory; initStatesOnCurrGameSlot does not fill
	/// this list from PlayerPrefs.
	/// </summary>
	List<EnemiePosition> enemiePosAr=new List<EnemiePosition>();
	/// <summary>
	/// The first GameStates to wake becomes Instance; later ones leave it unchanged and stay
	/// active.
	/// </summary>
	private void Awake() {
		if (!Instance) Instance = this;
		else return;
	}
	/// <summary>
	/// Builds a name from the index of the first entry whose isEmpty is 0, followed by the slot, so
	/// index 0 in slot 1 gives enemieNameKey01. It returns an empty string when the list is empty
	/// or no entry matches.
	/// </summary>
	public string getEnemieName(){
		string _res=string.Empty;
		for(int i=0;i<enemiePosAr.Count;i++){
			if (enemiePosAr[i].isEmpty==0) {
				_res=enemieNameKey+i.ToString()+currGameSlot.ToString();
				return _res;
			}
		}
		return _res;
	}
	/// <summary>
	/// An empty _name registers a new enemy, names it from the current count and slot (the next
	/// number when a listed enemy has that name), and saves the new count. The name is returned so
	/// the caller can pass it back on later updates.
	/// </summary>
	public string setEnemiePos(string _name,Transform pos,int _type ){
		string _enemieName=_name;
		string _key;
		if (_enemieName==string.Empty){
			enemiePosAr.Add(new EnemiePosition());
			// Numbering starts at enemieCount and skips names already in the list. Example: in
			// slot 1 with count 2, where an entry named enemieNameKey21 is already listed, _n
			// becomes 3, the new name is enemieNameKey31, and the count then becomes 3.
			int _n=enemieCount;
			while (enemiePosAr.Exists(e=>e.enemieName==enemieNameKey+_n.ToString()+currGameSlot.ToString())) _n++;
			_enemieName=enemieNameKey+_n.ToString()+currGameSlot.ToString();
			enemiePosAr[enemiePosAr.Count-1].enemieName=_enemieName;
			++enemieCount;
			_key=enemieCountKey+currGameSlot.ToString();
			PlayerPrefs.SetInt(_key,enemieCount);
		}
		// If no entry has the name, _ind stays 0 and the first entry receives the values; with an
		// empty list the indexing throws.
		int _ind=0;
		for(int i=0;i<enemiePosAr.Count;i++){
			if (enemiePosAr[i].enemieName==_enemieName) {
				_ind=i;
				break;
			}
		}
		enemiePosAr[_ind].enemiePosX=pos.position.x;
		enemiePosAr[_ind].enemiePosY=pos.position.y;
		enemiePosAr[_ind].enemiePosZ=pos.position.z;
		enemiePosAr[_ind].enemieType=_type;
		// The name already ends in the slot number, and the slot is appended again, so
		// enemieNameKey31 in slot 1 gives enemiePosKey_xenemieNameKey311; deleteSlot builds the
		// same keys.
		_key=enemiePosKey_x+enemiePosAr[_ind].enemieName+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,enemiePosAr[_ind].enemiePosX);
		_key=enemiePosKey_y+enemiePosAr[_ind].enemieName+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,enemiePosAr[_ind].enemiePosY);
		_key=enemiePosKey_z+enemiePosAr[_ind].enemieName+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,enemiePosAr[_ind].enemiePosZ);
		_key=enemieTypeKey+enemiePosAr[_ind].enemieName+currGameSlot.ToString();
		// The type is stored with SetFloat, so it exists in PlayerPrefs as a float value.
		PlayerPrefs.SetFloat(_key,enemiePosAr[_ind].enemieType);
		PlayerPrefs.Save();
		return _enemieName;
	}
	/// <summary>
	/// Removes only the first entry with the name, then lowers and saves the count; an unknown name
	/// changes nothing. Later entries keep their names, so the count can fall below the highest
	/// number in use, and setEnemiePos skips names that are still taken.
	/// </summary>
	public void removeEnemie(string _name){
		for(int i=0;i<enemiePosAr.Count;i++){
			if (enemiePosAr[i].enemieName==_name) {
				enemiePosAr.RemoveAt(i);
				--enemieCount;
				string _key=enemieCountKey+currGameSlot.ToString();
				PlayerPrefs.SetInt(_key,enemieCount);
				PlayerPrefs.Save();
				break;
			}
		}
	}
	/// <summary>
	/// Replaces the in-memory count with the saved one, or with 0 when the slot has none; call it
	/// before setEnemiePos so new enemies are numbered from the saved count.
	/// </summary>
	public int GetEnemiesCount(){
		string _key=enemieCountKey+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) enemieCount=PlayerPrefs.GetInt(_key);
		else enemieCount=0;
		return enemieCount;
	}


	/// <summary>
	/// Overwrites the cached hero data and saves the posture, the alive flag as 1 or 0, and the
	/// three coordinates under slot-suffixed keys.
	/// </summary>
	public void setHeroPos(Transform pos,bool _isAlive,int _sitOrStand=1){
		heroPos.sitOrStand=_sitOrStand;
		if (_isAlive) heroPos.isAlive=1;
		else heroPos.isAlive=0;

		heroPos.posX=pos.position.x;
		heroPos.posY=pos.position.y;
		heroPos.posZ=pos.position.z;
		string _key=heroSitOrStand_key+currGameSlot.ToString();
		PlayerPrefs.SetInt(_key,heroPos.sitOrStand);
		_key=heroIsAlive_key+currGameSlot.ToString();
		PlayerPrefs.SetInt(_key,heroPos.isAlive);
		_key=heroPosKey_x+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,heroPos.posX);
		_key=heroPosKey_y+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,heroPos.posY);
		_key=heroPosKey_z+currGameSlot.ToString();
		PlayerPrefs.SetFloat(_key,heroPos.posZ);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Each axis is read only if its key exists; otherwise the cached value is kept, which is 0
	/// before any save or load.
	/// </summary>
	public Vector3 GetHeroPos(){
		string _key=heroPosKey_x+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) heroPos.posX=PlayerPrefs.GetFloat(_key);
		_key=heroPosKey_y+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) heroPos.posY=PlayerPrefs.GetFloat(_key);
		_key=heroPosKey_z+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) heroPos.posZ=PlayerPrefs.GetFloat(_key);
		return new Vector3(heroPos.posX,heroPos.posY,heroPos.posZ);
	}
	/// <summary>
	/// Returns 1 or 0 as saved by setHeroPos, or the cached value (1 by default) when the slot has
	/// no key.
	/// </summary>
	public int GetHeroIsAlive(){
		string _key=heroIsAlive_key+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) heroPos.isAlive=PlayerPrefs.GetInt(_key);
		return heroPos.isAlive;
	}
	public int GetHeroSitOrStand(){
		string _key=heroSitOrStand_key+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)) heroPos.sitOrStand=PlayerPrefs.GetInt(_key);
		return heroPos.sitOrStand;
	}
	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Loads every state of the slot into a fresh array; a state with no saved key starts at 1.
	/// Example: slot 2 and doorStete3 give the key doorStete32. Calling it again for another slot
	/// discards the previous slot's in-memory values and the debug array.
	/// </summary>
	public void initStatesOnCurrGameSlot(int _currGameSlot){
		Debug.Log("INITGameStates");
		currGameSlot=_currGameSlot;
		gameStatesEnumLength=Enum.GetValues(typeof(gameStates)).Length;
		gameStatesValue=new GameStateValue[gameStatesEnumLength];
		debugVal=new tempValToDebug[gameStatesEnumLength];
		for (int i = 0; i < gameStatesEnumLength; i++){
			
			gameStatesValue[i]=new GameStateValue();
			string _key=Enum.GetName(typeof(gameStates),i)+currGameSlot.ToString();
			gameStatesValue[i].propName=_key;
			if (PlayerPrefs.HasKey(_key)){
				gameStatesValue[i].propValue=PlayerPrefs.GetInt(_key);
			}else {
				gameStatesValue[i].propValue=1;
			}
			Debug.Log(_key+" "+i+" "+gameStatesValue[i].propValue);
			debugVal[i]=new tempValToDebug();
		}
	}
	/// <summary>
	/// Deletes the saved states, the hero's position, posture and alive flag, and the enemy count
	/// and the counted enemies' positions and types for the given slot; it does not touch the
	/// in-memory values of the current slot.
	/// </summary>
	public void deleteSlot(int slotInd){
		int _maxInd=Enum.GetValues(typeof(gameStates)).Length;
		string _key;
		for (int i = 0; i < _maxInd; i++){
			
			_key=Enum.GetName(typeof(gameStates),i)+slotInd.ToString();
			if (PlayerPrefs.HasKey(_key)){
				PlayerPrefs.DeleteKey(_key);
			}
		}
		_key=heroPosKey_x+slotInd.ToString();
		if (PlayerPrefs.HasKey(_key)){
			PlayerPrefs.DeleteKey(_key);
		}
		_key=heroPosKey_y+slotInd.ToString();
		if (PlayerPrefs.HasKey(_key)){
			PlayerPrefs.DeleteKey(_key);
		}
		_key=heroPosKey_z+slotInd.ToString();
		if (PlayerPrefs.HasKey(_key)){
			PlayerPrefs.DeleteKey(_key);
		}
		PlayerPrefs.DeleteKey(heroSitOrStand_key+slotInd.ToString());
		PlayerPrefs.DeleteKey(heroIsAlive_key+slotInd.ToString());
		_key=enemieCountKey+slotInd.ToString();
		// The saved count is read on every pass, and the count key is deleted only after the loop;
		// with no count key GetInt returns 0 and no enemy keys are deleted. Names are rebuilt as
		// in setEnemiePos, ending in the slot with the slot appended again.
		for (int i = 0; i < PlayerPrefs.GetInt(_key); i++){
			string _name=enemieNameKey+i.ToString()+slotInd.ToString()+slotInd.ToString();
			PlayerPrefs.DeleteKey(enemiePosKey_x+_name);
			PlayerPrefs.DeleteKey(enemiePosKey_y+_name);
			PlayerPrefs.DeleteKey(enemiePosKey_z+_name);
			PlayerPrefs.DeleteKey(enemieTypeKey+_name);
		}
		PlayerPrefs.DeleteKey(_key);
	}

	/// <summary>
	/// Refreshes debugVal every frame. It indexes gameStatesValue with debugVal's length, so it
	/// relies on both arrays having been created together in initStatesOnCurrGameSlot.
	/// </summary>
	void Update () {
		for (int i = 0; i < debugVal.Length; i++){
			debugVal[i].name=gameStatesValue[i].propName;
			debugVal[i].val=gameStatesValue[i].propValue;
			
		}
	}
	/// <summary>
	/// Rereads one state from PlayerPrefs. Unlike initStatesOnCurrGameSlot, it keeps the in-memory
	/// value when no key is saved, and it raises no event.
	/// </summary>
	public void loadGameStateValue(int _ind){
		string _key=Enum.GetName(typeof(gameStates),_ind)+currGameSlot.ToString();
		if (PlayerPrefs.HasKey(_key)){
			gameStatesValue[_ind].propValue=PlayerPrefs.GetInt(_key);
		}
	}
	/// <summary>
	/// _ind must be the integer of a gameStates entry; other values throw.
	/// </summary>
	public int getGameStateValue(int _ind){
		return gameStatesValue[_ind].propValue;
	}
	public int getPrevGameStateValue(int _ind){
		return gameStatesValue[_ind].prevValue;
	}
	/// <summary>
	/// Sets the value and, when _needSave is true, saves it under the enum name plus the slot. It
	/// always raises an event named by the index, so doorStete1 raises event 0 with isHeroMadeEvent
	/// passed along. The event fires even when the value is unchanged or not saved.
	/// </summary>
	public void setGameStateValue(int _ind,int _val,bool _needSave=true,bool isHeroMadeEvent=true){
		gameStatesValue[_ind].propValue=_val;
		if (_needSave){
			string _key=Enum.GetName(typeof(gameStates),_ind)+currGameSlot.ToString();
			PlayerPrefs.SetInt(_key,gameStatesValue[_ind].propValue);
			PlayerPrefs.Save();
		}
		EventManager.TriggerEvent(_ind.ToString(),isHeroMadeEvent);
	}
	/// <summary>
	/// Swaps in tempGameStateValue and keeps the old value in prevValue. A second call while the
	/// marker is set changes nothing, so prevValue is not overwritten with -1. Neither this method
	/// nor setPrevGameStateValue saves or raises an event.
	/// </summary>
	public void setTempGameStateValue(int _ind){
		if (gameStatesValue[_ind].propValue!=tempGameStateValue){
			gameStatesValue[_ind].prevValue=gameStatesValue[_ind].propValue;
			gameStatesValue[_ind].propValue=tempGameStateValue;
		}
	}
	/// <summary>
	/// Restores prevValue. Example: with value 3, setTempGameStateValue makes it -1 with prevValue
	/// 3, and this sets it back to 3. Without a prior swap it sets the default prevValue of 1.
	/// </summary>
	public void setPrevGameStateValue(int _ind){
		gameStatesValue[_ind].propValue=gameStatesValue[_ind].prevValue;
	}




}
