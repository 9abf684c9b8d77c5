/*
 * Declares the numbering of inventory and diary items and keeps a static Instance set by the first
 * Awake.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public static Items Instance;

    public enum gameItems
	{
		/// <summary>
		/// Numbering starts at 1 because the inventory uses 0 for an empty cell.
		/// </summary>
		key1=1,
		noj1,
		detal2,
		detal3,
		otvertka,
		key2,
		antena,
		batareyka,
		richagDoor2,
		krujkaPust,
		krujkaPoln,
		key3,
		gaechniuKluch,
		kran,
		kulon1,
		kulon2,

		detKrug,
		detTreug,
		detKvadrat,
		detZvezda,
		kirka,
		fomka,
		skull,
		arrow,
		key4

	};

	public enum diaryItems
	{
		instruction0=0,
		instruction1,
		instruction2,
		instruction3,
		instruction4

	};

    private void Awake()
    {
        // singleton
        if (Instance)
        {
            return;
        }

        Instance = this;
    }
}
