/*
 * Holds the fader's canvas group, solid image and custom texture behind interfaces, and shows or
 * hides the overlay by toggling a separately assigned GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Prinelix.UI
{
	public class FaderView : MonoBehaviour
	{
		/// <summary>
		/// Object toggled by Show and Hide; it can differ from the object this component sits on.
		/// </summary>
		[SerializeField]
		GameObject _gameObject;

		[SerializeField]
		UCanvasGroupViewAdapter _canvasGroup;

        [SerializeField]
        private UImageViewAdapter _image;

        [SerializeField]
        private UTextureViewAdapter _customTexture;

        public ICanvasGroupViewAdapter CanvasGroup { get { return _canvasGroup; } }
        public IImageViewAdapter Image { get { return _image; } }
        public ITextureViewAdapter CustomTexture { get { return _customTexture; } }

        public void Show()
        {
            _gameObject.SetActive(true);
        }

        public void Hide()
        {
            _gameObject.SetActive(false);
        }
	}
}
