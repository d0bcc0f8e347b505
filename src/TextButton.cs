/*
 * Exposes a serialized Button and ButtonId as read-only properties; RequireComponent keeps a
 * Button on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class TextButton : MonoBehaviour
{
    #region serialized fields

    [SerializeField]
    private Button _button;

    [SerializeField]
    private ButtonId _id;

    #endregion serialized fields

    #region properties

    public Button Button => _button;
    public ButtonId Id => _id;

    #endregion properties
}
