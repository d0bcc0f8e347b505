/*
 * Shows one pinned combination: SetCombo writes its Term to the title label, loads its sprite from
 * Resources by path, and rebuilds one material widget per material. Show and Hide switch the
 * container object on or off before handing over to the base behaviour.
 */
using System.Collections.Generic;
using Prinelix.Crafting;
using Prinelix.UI.Crafting;
using Prinelix.UI;
using Prinelix.Utilities;

using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Prinelix.UI
{
    public abstract class PinnedComboViewBase : ViewAdapterBase
    {
        public abstract void SetCombo( CombinationInfo combination );
    }

    public class PinnedComboView : PinnedComboViewBase
    {
        [SerializeField] private GameObject                 _container;
        [SerializeField] private TMPLabelViewAdapter        _nameLabel;
        [SerializeField] private UImageViewAdapter          _comboImage;
        [SerializeField] private GameObject                 _materialContainer;
        [SerializeField] private CombinationMaterialPresenter _materialElement;

        public override void SetCombo( CombinationInfo combination )
        {
            SetTitle( combination.Term );
            SetSprite( combination.SpriteAssetPath );
            SetMaterials( combination.Materials );
        }

        private void SetTitle( string title )
        {
            _nameLabel.Text = title;
        }

        private void SetSprite( string spriteAssetPath )
        {
            // Loaded on every SetCombo call; a path that matches no sprite gives null.
            _comboImage.Sprite = Resources.Load<Sprite>( spriteAssetPath );
        }

        private void SetMaterials( IEnumerable<MaterialInfo> materials )
        {
            // Removes the widgets of any previously shown combination before building the new set.
            _materialContainer.transform.DestroyAllChildren();

            foreach( var mat in materials )
            {
                var materialWidget = Instantiate( _materialElement );
                materialWidget.transform.SetParent( _materialContainer.transform, false );
                // Each new widget moves to the front of the sibling order, so the order is
                // reversed: materials A, B, C come out as C, B, A.
                materialWidget.transform.SetAsFirstSibling();
                materialWidget.Initialize( mat );
            }
        }

        public override void Show()
        {
            // The container is activated before the base Show runs, and deactivated before the
            // base Hide below.
            _container.SetActive( true );
            base.Show();
        }

        public override void Hide()
        {
            _container.SetActive( false );
            base.Hide();
        }
    }
}
