/*
 * Groups DialogPiece assets into a single array asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Dialog Tree")]
public class DialogTree : ScriptableObject
{
    public DialogPiece[] dialogPieces;
}
