using UnityEngine;

/// <summary>
/// The table of localised UI strings shared by the menus: textItems[i].textItems[lang], lang being
/// MenuMain.getCurrLang(). The data is Resources/TextData.
/// </summary>
[CreateAssetMenu(menuName = "TextDataAsset", fileName = "TextData.asset")]
public class TextDataSO : ScriptableObject
{
    public TextItem[] textItems;
}
