/// <summary>
/// One entry of TextDataSO: the same text in each language, in MenuMain.languages order.
/// </summary>
[System.Serializable]
public class TextItem
{
    public string[] textItems;
}
