/*
 * Runs the full crafting menu for one player. It picks a category from the held tool and equips
 * the tool that category needs. It lists subcategories and combinations with material counts,
 * moves between categories with fades, and pins a combination. SetPlayer must run before Start,
 * because Start reads the crafter that SetPlayer assigns; Start then wires the quick crafter and
 * crafter events and hides the menu. While the menu is visible, Update polls cancel, navigation
 * and pin input. A pinned combination keeps the crafter polling materials until it is unpinned or
 * crafted.
 */
using System.Collections.Generic;
using System.Linq;
using Prinelix.Crafting;
using Prinelix.PostEffects;
using Prinelix.Language;
using Prinelix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Prinelix.UI.Crafting
{
    public class CrafterMenuPresenter : ControllerBase, INeedPlayerComponent, ICloseOnFallthrough
	{
        /// <summary>
        /// Duration in seconds of each half of the category and subcategory cross-fades. FadeIn
        /// adds a 0.1 second delay, so a switch takes about 0.4 seconds.
        /// </summary>
        private const float FADE_TIME = 0.15f;

        [SerializeField]
        private CrafterMenuViewAdapterBase _view;
        /// <summary>
        /// Found lazily in the player's canvas the first time a pin is attempted, not serialized.
        /// </summary>
        private PinnedComboViewBase _pinnedView;
        [SerializeField]
        private QuickCrafterMenuPresenter _quickCrafter;
        [SerializeField]
        private CraftingMaterialTooltipPresenter _tooltipPresenter;

        private IPlayer _player;
        IPlayer INeedPlayerComponent.Player => this._player;
        private IList<CraftingCategory> _categories;
        /// <summary>
        /// Next and previous are recomputed by PopulateCategoryButtons each time a category is
        /// shown, wrapping at both ends of the list.
        /// </summary>
        private CraftingCategory _nextCategory;
        private CraftingCategory _previousCategory;
        private CraftingCategory _currentCategory;
        private CraftingSubcategory _currentSubcategory;
        /// <summary>
        /// The combination under the selection or pointer, used as the pin target. It is cleared on
        /// mouse leave and whenever the combination list is rebuilt.
        /// </summary>
        private CraftingCombination _currentCombination;
        /// <summary>
        /// Survives closing the menu. It is cleared when unpinned or when the crafter reports
        /// crafting this exact combination.
        /// </summary>
        private CraftingCombination _pinnedCombination;
        /// <summary>
        /// Snapshot of the player's materials by type, taken in Show(category) and used to fill the
        /// Available counts on combination buttons.
        /// </summary>
        private IDictionary<CraftingType, IList<IBase>> _availableMaterials;
        private IMenuEffectsController _menuEffects;
        private Crafter _crafter;
        private Holder _holder;

        [SerializeField]
        private UnityEvent _opened;
        [SerializeField]
        private UnityEvent _onHighlightedKnife;
        [SerializeField]
        private UnityEvent _onPinnedKnife;

        public event EmptyEventHandler Opened;
        /// <summary>
        /// Raises both the C# event and the serialized UnityEvent, while the other raisers have
        /// only the C# event.
        /// </summary>
        protected virtual void OnOpened()
        {
            this.Opened?.Invoke();
            this._opened?.Invoke();
        }

        public event EmptyEventHandler Closed;
        protected virtual void OnClosed()
        {
            this.Closed?.Invoke();
        }

        public event EmptyEventHandler CategoryIncremented;
        protected virtual void OnCategoryIncremented()
        {
            this.CategoryIncremented?.Invoke();
        }

        public event EmptyEventHandler CategoryDecremented;
        protected virtual void OnCategoryDecremented()
        {
            this.CategoryDecremented?.Invoke();
        }

        /// <summary>
        /// Falls back to the null view adapter so later calls on the view need no null checks.
        /// </summary>
        private void Start()
        {
            if(this._view == null)
            {
                Debug.LogError("CrafterMenuPresenter:: No view component assigned!");
                this._view = NullCrafterMenuViewAdapter.Instance;
            }

            this._categories = this._crafter.CraftingCombinations.Categories;
            this._currentCategory = _categories.FirstOrDefault_NonAlloc();
            this._currentSubcategory = _currentCategory.Subcategories.FirstOrDefault_NonAlloc();
            this.SetControlEvents();
            this._quickCrafter.CrafterKeyFellThrough += this.QuickCrafter_CraftingKeyFellThrough;
            this._crafter.Crafted += this.Crafter_Crafted;
            this._crafter.MaterialsUpdated += this.Crafter_MaterialsUpdated;

            // Hide returns at once when the view isn't visible, so this call only closes a menu
            // that starts out shown.
            this.Hide();
        }

        public override void SetView(ViewAdapterBase view)
        {
            this._view = view as CrafterMenuViewAdapterBase;
            if(this._view == null)
            {
                Debug.LogError("CrafterMenuPresenter:: No view component assigned!");
                this._view = NullCrafterMenuViewAdapter.Instance;
            }
        }

        public void SetPlayer(IPlayer player)
        {
            this._player = player;
            this._crafter = this._player.Crafter;
            this._holder = this._player.Holder;
            // When the camera has no MainMenuEffectsController, the null effects controller is
            // used, so Show and Hide can call the effects unconditionally.
            this._menuEffects = (IMenuEffectsController)this._player.PlayerCamera.Camera.GetComponent<MainMenuEffectsController>() ?? NullObject<NullMenuEffectsController>.Instance;
        }

        /// <summary>
        /// Mirrors the subscriptions made in Start.
        /// </summary>
        private void OnDestroy()
        {
            this._quickCrafter.CrafterKeyFellThrough -= this.QuickCrafter_CraftingKeyFellThrough;
            this._crafter.Crafted -= this.Crafter_Crafted;
            this._crafter.MaterialsUpdated -= this.Crafter_MaterialsUpdated;
            this.ClearControlEvents();
        }

        private void SetControlEvents()
        {
            this._view.NextCategoryButton.Click += this.NextCategoryButton_Click;
            this._view.PreviousCategoryButton.Click += this.PreviousCategoryButton_Click;
        }

        private void ClearControlEvents()
        {
            this._view.NextCategoryButton.Click -= this.NextCategoryButton_Click;
            this._view.PreviousCategoryButton.Click -= this.PreviousCategoryButton_Click;
        }

        private void Update()
        {
            // Input is handled only while the menu is open.
            if(!this._view.Visible)
            {
                return;
            }

            if(this._player.Input.GetButtonDown(RewiredAction.UI_Cancel))
            {
                this.Hide(true);
            }

            if(this._player.Input.GetButtonDown(RewiredAction.Crafting_Navigate_Left))
            {
                // Keyboard and gamepad navigation reuse the button click handlers, passing null as
                // the sender.
                this.PreviousCategoryButton_Click(null);
            }

            if(this._player.Input.GetButtonDown(RewiredAction.Crafting_Navigate_Right))
            {
                this.NextCategoryButton_Click(null);
            }

            if(this._player.Input.GetButtonDown(RewiredAction.Crafting_Menu_Pin))
            {
                this.PinCurrentCombination();
            }
        }

        /// <summary>
        /// The quick crafter's fall-through key toggles the full menu, and closing this way also
        /// refreshes the player UI.
        /// </summary>
        private void QuickCrafter_CraftingKeyFellThrough()
        {
            if(this._view.Visible)
            {
                this.Hide(true);
            }
            else
            {
                this.Show();
            }
        }

        private void Crafter_Crafted(CraftingCombination combination)
        {
            // Crafting the pinned combination clears the pin and hides the pinned view.
            if(combination == this._pinnedCombination)
            {
                this._pinnedView?.Hide();
                this._pinnedCombination = null;
            }
        }

        private void Crafter_MaterialsUpdated(IDictionary<CraftingType, IList<IBase>> materials)
        {
            // Only the pinned combination's counts are refreshed. Each material's Available
            // becomes the number of items of its type, or 0 when the type is missing; for example,
            // 2 stored of a type needed 3 times shows 2.
            if(this._pinnedCombination == null)
            {
                return;
            }

            foreach(MaterialInfo material in this._pinnedCombination.GetInfo().Materials)
            {
                material.Available.Value = materials.TryGetValue(material.Type, out IList<IBase> value) ? value.Count : 0;
            }
        }

        /// <summary>
        /// Picks the opening category from the held object. With nothing held, the first category
        /// is used. If the held object's crafting type differs from the current category's tool,
        /// the first category needing that type is used, or the first category if none does.
        /// Otherwise the last category is kept.
        /// </summary>
        public void Show()
        {
            CraftingCategory category = this._currentCategory;

            if(this._holder.CurrentObject.IsNullOrDestroyed())
            {
                category = this._categories.FirstOrDefault_NonAlloc();
            }
            else if(this._holder.CurrentObject.CraftingType != this._currentCategory.ToolRequired)
            {
                CraftingCategory match = this._categories.FirstOrDefault(cat => cat.ToolRequired == this._holder.CurrentObject.CraftingType);
                category = match ?? this._categories.FirstOrDefault_NonAlloc();
            }

            // The blur mask is set before the effects show. The whole canvas then fades from alpha
            // 0 to 1 over 0.25 seconds, after the 0.1 second delay.
            this._menuEffects.SetMaskTexture(this._view.BlurMaskTexture);
            this._menuEffects.Show();
            this.OnOpened();

            this.Show(category);

            this.FadeCanvasGroup_OnBegin();
            this.FadeIn(this.FadeCanvasGroup_OnUpdate, this.FadeCanvasGroup_OnComplete, 0.25F);
        }

        /// <summary>
        /// Shows one category, tries to equip the tool it needs, and rebuilds the category labels,
        /// subcategory buttons and combinations. It is also called while the menu is open to switch
        /// categories.
        /// </summary>
        public void Show(CraftingCategory category)
        {
            // reset is true only when switching to another category, so reopening the same
            // category keeps its subcategory and scroll positions.
            bool reset = this._currentCategory != category;
            this._currentCategory = category;

            // validate we are on the correct tool
            bool select = true;
            // Categories needing no tool skip the check. Otherwise, if the held object is missing
            // or of another type, the tool is looked up in storage and selected. select stays
            // false when storage has none or Select fails.
            if(!category.ToolRequired.Equals(AttributeType.None, InteractiveType.None))
            {
                if(this._holder.CurrentObject.IsNullOrDestroyed() || (!this._holder.CurrentObject.IsNullOrDestroyed() && this._holder.CurrentObject.CraftingType != category.ToolRequired))
                {
                    select = false;
                    IPickupable toolToPick = this._holder.Storage.Get<IPickupable>(category.ToolRequired);
                    if(!toolToPick.IsNullOrDestroyed())
                    {
                        select = this._holder.Select(toolToPick);
                    }
                }
            }

            // we are not on the requested tool, and we were unable to select correct tool
            if(!select)
            {
                // The required-tool message gets the tool type's string and the category term as
                // its arguments.
                this._view.InfoLabel.Text = Localization.GetLanguageHandler().Localize("CRAFTING_MENU_TOOL_REQUIRED",
                    category.ToolRequired.ToString(),                    
                    category.Term);
            }

            this._availableMaterials = this._crafter.GetCraftingMaterials();
            this._view.CategoryLabel.Text = category.Term;
            // Without the right tool, the info panel is shown and the combinations group becomes
            // non-interactive. CreateCombinations passes that interactable state on to each
            // button.
            this._view.InfoContainer.Active = !select;
            this._view.CombinationsCanvasGroup.Interactable = select;

            this.PopulateCategoryButtons();
            this.CreateSubcategoryButtons();

            if(reset)
            {
                this.ResetSubcategoryScrollview();
                this.ResetCombinationScrollview();

                // Clearing the subcategory lets the next line pick the new category's first
                // subcategory.
                this._currentSubcategory = null;
            }
            this._currentSubcategory = this._currentSubcategory ?? this._currentCategory.Subcategories.FirstOrDefault_NonAlloc();

            this.PopulateSubcategory();

            // Input maps, mouse look and the HUD are switched only on the first show, not on
            // category switches while open. Hide reverses these changes.
            if(!this._view.Visible)
            {
                global::RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, false, RewiredMapCategory.Default);
                global::RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, true, RewiredMapCategory.Crafting);
                this._player.PlayerCamera.MouseLook.Freeze(true);
                this._player.PlayerUI.Refresh(RefreshUIMode.Clear);

                this._view.Show();

                this._quickCrafter.CanOpen = false;
            }

            // forcefully hijack the navigation to allow for continuous navigation between scrollviews
            TMPCraftingSubcategoryButtonViewAdapter subcatBtn = this.GetSubcategoryButton();
            // Selecting the button for the current subcategory gives controller navigation a
            // starting point each time a category is shown.
            subcatBtn.Select();
        }

        public void Hide(bool refresh = false)
        {
            // An early return when hidden means repeated calls do nothing. Crafting a combination
            // hides the menu without the UI refresh.
            if(!this._view.Visible)
            {
                return;
            }

            global::RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, true, RewiredMapCategory.Default);
            global::RewiredUtilities.SetAndCacheMapsEnabled(this._player.Input, false, RewiredMapCategory.Crafting);
            this._player.PlayerCamera.MouseLook.Freeze(false);

            if(refresh)
            {
                this._player.PlayerUI.Refresh(RefreshUIMode.Refresh);
            }

            this.OnClosed();
            this._tooltipPresenter.Hide();
            this._menuEffects.Hide();
            this._view.Hide();

            this._quickCrafter.CanOpen = true;
        }

        void ICloseOnFallthrough.Close()
        {
            this.Hide(true);
        }

        /// <summary>
        /// Matches buttons by subcategory name, so subcategories sharing a name resolve to the
        /// first such button. When nothing matches, the first button is used.
        /// </summary>
        private TMPCraftingSubcategoryButtonViewAdapter GetSubcategoryButton()
        {
            foreach(TMPCraftingSubcategoryButtonViewAdapter subcatBtn in this._view.SubcategoryButtons)
            {
                if(subcatBtn.Name == this._currentSubcategory.Name)
                {
                    return subcatBtn;
                }
            }

            return this._view.SubcategoryButtons.FirstOrDefault_NonAlloc();
        }

        private void PopulateCategoryButtons()
        {
            // Wraps at both ends. With 3 categories and the current one at index 2, next is index
            // 0 and previous is index 1; at index 0, previous is index 2. With one category, both
            // point to it.
            int indexOf = this._categories.IndexOf(this._currentCategory);
            int nextIndex = indexOf + 1;
            if(nextIndex > this._categories.Count - 1)
            {
                nextIndex = 0;
            }

            int previousIndex = indexOf - 1;
            if(previousIndex < 0)
            {
                previousIndex = this._categories.Count - 1;
            }

            this._nextCategory = this._categories[nextIndex];
            this._previousCategory = this._categories[previousIndex];

            this._view.NextCategoryButton.Text = this._nextCategory.Term;
            this._view.PreviousCategoryButton.Text = this._previousCategory.Term;
        }

        private void CreateSubcategoryButtons()
        {
            // Old buttons are destroyed before new ones are created, and handlers are attached
            // only to the new buttons.
            this._view.DestroySubcategoryButtons();

            using(new UserInterfaceContext(this._player.PlayerUI.UserInterface))
            {
                foreach(CraftingSubcategory subcategory in this._currentCategory.Subcategories)
                {
                    TMPCraftingSubcategoryButtonViewAdapter button = this._view.CreateSubcategoryButton();
                    button.Initialize(subcategory);
                    button.Click += this.SubcategoryButton_Click;
                    button.Selected += this.SubcategoryButton_Selected;
                    button.Deselected += this.SubcategoryButton_Deselected;
                    button.MouseEnter += this.SubcategoryButton_MouseEnter;
                    button.MouseLeave += this.SubcategoryButton_MouseLeave;
                }
            }
        }

        private void PopulateSubcategory()
        {
            this.CreateCombinations(this._currentSubcategory.Combinations);
            this._view.SetNavigation(this._currentSubcategory);
        }

        private void CreateCombinations(IEnumerable<CraftingCombination> combinations)
        {
            // Clearing the current combination keeps a pin from targeting a combination from the
            // previous list.
            this._currentCombination = null;
            this._view.DestroyCombinationButtons();

            using(new UserInterfaceContext(this._player.PlayerUI.UserInterface))
            {
                foreach(CraftingCombination combination in combinations)
                {
                    CombinationInfo info = combination.GetInfo();
                    foreach(MaterialInfo material in info.Materials)
                    {
                        // Counts come from the snapshot taken in Show(category), not from live
                        // inventory.
                        material.Available.Value = this._availableMaterials.TryGetValue(material.Type, out IList<IBase> value) ? value.Count : 0;
                    }

                    CombinationButtonPresenter button = this._view.CreateCombinationButton();
                    button.Initialize(combination, this._tooltipPresenter, this._view.CombinationsCanvasGroup.Interactable);
                    button.SetCraftsmanshipLevel(this._player.PlayerSkills.CraftsmanshipLevel);

                    button.Click += this.CombinationButton_Click;
                    button.Selected += this.CombinationButton_Selected;
                    button.MouseEnter += this.CombinationButton_MouseEnter;
                    button.MouseLeave += this.CombinationButton_MouseLeave;
                }
            }
        }

        /// <summary>
        /// Hides without a UI refresh before crafting.
        /// </summary>
        private void CombinationButton_Click(CombinationButtonPresenter sender)
        {
            this.Hide();
            this._crafter.Craft(sender.Combination);
        }

        private void CombinationButton_SecondaryClick(CombinationButtonPresenter sender)
        {
            this.PinCurrentCombination();
        }

        private void CombinationButton_Selected(CombinationButtonPresenter sender)
        {
            // Controller selection sets the pin target, scrolls the list so the selected button is
            // in view, and raises the highlight event for knife combinations.
            this._currentCombination = sender.Combination;

            global::ExtensionMethods.FocusElement(this._view.Scrollview, sender.transform);

            if(this._currentCombination.CraftingType.InteractiveType == InteractiveType.TOOLS_KNIFE)
            {
                this._onHighlightedKnife?.Invoke();
            }
        }

        private void CombinationButton_MouseEnter(CombinationButtonPresenter sender, PointerEventData eventData)
        {
            // Hovering also sets the pin target, so pin input acts on the hovered combination. It
            // shows a localized pin hint with this player's controller glyphs substituted.
            this._currentCombination = sender.Combination;
            string pinMessage = Localization.GetLanguageHandler().Localize("CRAFTING_MENU_PIN");
            pinMessage = PlatformLocalization.GetHandler().SubstituteControllerGlyphs(
                pinMessage,
                this._player.Id,
                78
                );
            this._tooltipPresenter.Show(pinMessage, CraftingTooltipType.Info, eventData);

            if(this._currentCombination.CraftingType.InteractiveType == InteractiveType.TOOLS_KNIFE)
            {
                this._onHighlightedKnife?.Invoke();
            }
        }

        private void CombinationButton_MouseLeave(CombinationButtonPresenter sender, PointerEventData eventData)
        {
            this._tooltipPresenter.Hide();
            // Leaving clears the pin target, so pinning does nothing until another combination is
            // hovered or selected.
            this._currentCombination = null;
        }

        private void SubcategoryButton_Selected(object sender)
        {
            TMPCraftingSubcategoryButtonViewAdapter button = sender as TMPCraftingSubcategoryButtonViewAdapter;
            // Controller selection has no pointer data, so the tooltip shows the subcategory term
            // at the button's transform position.
            this._tooltipPresenter.Show(button.Subcategory.Term,
                CraftingTooltipType.Info, button.transform.position);
        }

        private void SubcategoryButton_Deselected(TMPCraftingSubcategoryButtonViewAdapter sender)
        {
            this._tooltipPresenter.Hide();
        }

        private void SubcategoryButton_MouseEnter(TMPCraftingSubcategoryButtonViewAdapter sender, PointerEventData eventData)
        {
            this._tooltipPresenter.Show(sender.Subcategory.Term, CraftingTooltipType.Info,
                eventData);
        }

        private void SubcategoryButton_MouseLeave(TMPCraftingSubcategoryButtonViewAdapter sender, PointerEventData eventData)
        {
            this._tooltipPresenter.Hide();
        }

        private void SubcategoryButton_Click(object sender)
        {
            // The combination group fades out first. The subcategory is switched, the combinations
            // rebuilt and the group faded back in only when that fade-out completes.
            this.FadeCombinationCanvasGroup_OnBegin();
            this.FadeOut(this.FadeCombinationCanvasGroup_OnUpdate, () =>
            {
                CraftingSubcategory subcategory = (CraftingSubcategory)sender;
                this._currentSubcategory = subcategory;

                this.PopulateSubcategory();

                this.FadeIn(this.FadeCombinationCanvasGroup_OnUpdate, this.FadeCombinationCanvasGroup_OnComplete, FADE_TIME);
            }, FADE_TIME);
        }

        private void NextCategoryButton_Click(object sender)
        {
            // Switches happen inside the fade-out's completion, while the incremented event fires
            // at click time, before the fade finishes.
            this.FadeCategoryCanvasGroup_OnBegin();
            this.FadeOut(this.FadeCategoryCanvasGroup_OnUpdate, () =>
            {
                // _nextCategory is read when the fade-out completes, not at click time.
                CraftingCategory category = this._nextCategory;
                this.Show(category);

                this.FadeIn(this.FadeCategoryCanvasGroup_OnUpdate, this.FadeCategoryCanvasGroup_OnComplete, FADE_TIME);
            }, FADE_TIME);

            this.OnCategoryIncremented();
        }

        private void PreviousCategoryButton_Click(object sender)
        {
            this.FadeCategoryCanvasGroup_OnBegin();
            this.FadeOut(this.FadeCategoryCanvasGroup_OnUpdate, () =>
            {
                CraftingCategory category = this._previousCategory;
                this.Show(category);

                this.FadeIn(this.FadeCategoryCanvasGroup_OnUpdate, this.FadeCategoryCanvasGroup_OnComplete, FADE_TIME);
            }, FADE_TIME);

            this.OnCategoryDecremented();
        }

        /// <summary>
        /// Toggles the pin. Repeating it on the pinned combination unpins and stops material
        /// polling, while pinning another combination replaces the pin and starts polling. It does
        /// nothing when there is no target, the target is locked, or no pinned view exists in the
        /// player's canvas.
        /// </summary>
        private void PinCurrentCombination()
        {
            if(this._pinnedView == null)
            {
                this._pinnedView = this._player.PlayerUI.Canvas.GetComponentInChildren<PinnedComboViewBase>();
            }

            // nothing to pin
            if(this._pinnedView == null || this._currentCombination == null || this._currentCombination.IsLocked)
            {
                return;
            }

            // The pinned view is hidden in both branches and shown again only for a new pin.
            this._pinnedView.Hide();
            
            if(this._pinnedCombination == this._currentCombination)
            {
                this._pinnedCombination = null;
                this._crafter.EndPollMaterials();
                return;
            }

            this._pinnedCombination = this._currentCombination;
            if(this._pinnedCombination != null)
            {
                this._pinnedView.SetCombo(this._pinnedCombination.GetInfo());
                this._pinnedView.Show();
                this._crafter.BeginPollMaterials();
                if(this._pinnedCombination.CraftingType.InteractiveType == InteractiveType.TOOLS_KNIFE)
                {
                    this._onPinnedKnife?.Invoke();
                }
            }
        }

        private void FadeIn(System.Action<float> onUpdate, System.Action onComplete, float time)
        {
            // Cancelling every tween on this object first keeps overlapping fades from writing
            // alpha at once. Both fades ignore time scale, so they still run when game time is
            // scaled to zero.
            LeanTween.cancel(this.gameObject);
            // Animates from 0 to 1 on an ease-out cubic curve after a 0.1 second delay.
            LeanTween.value(this.gameObject, onUpdate, 0F, 1F, time)
                .setDelay(0.1F)
                .setEase(LeanTweenType.easeOutCubic)
                .setOnComplete(onComplete)
                .setIgnoreTimeScale(true);
        }

        private void FadeOut(System.Action<float> onUpdate, System.Action onComplete, float time)
        {
            LeanTween.cancel(this.gameObject);
            // Starts at once, with no delay, unlike FadeIn.
            LeanTween.value(this.gameObject, onUpdate, 1F, 0F, time)
                .setEase(LeanTweenType.easeOutCubic)
                .setOnComplete(onComplete)
                .setIgnoreTimeScale(true);
        }

        private void FadeCanvasGroup_OnBegin()
        {
            // The whole canvas starts at alpha 0 so it stays invisible during FadeIn's delay.
            this._view.CanvasGroup.Alpha = 0F;
        }

        private void FadeCanvasGroup_OnUpdate(float value)
        {
            this._view.CanvasGroup.Alpha = value;
        }

        private void FadeCanvasGroup_OnComplete()
        {
        }

        private void FadeCategoryCanvasGroup_OnBegin()
        {
        }

        private void FadeCategoryCanvasGroup_OnUpdate(float value)
        {
            this._view.CategoryCanvasGroup.Alpha = value;
        }

        private void FadeCategoryCanvasGroup_OnComplete()
        {
        }

        private void FadeCombinationCanvasGroup_OnBegin()
        {
        }

        private void FadeCombinationCanvasGroup_OnUpdate(float value)
        {
            this._view.CombinationsCanvasGroup.Alpha = value;
        }

        private void FadeCombinationCanvasGroup_OnComplete()
        {
        }

        private void ResetCombinationScrollview()
        {
            // Both scroll resets run only when the category changes.
            this._view.Scrollview.NormalizedVerticalPosition = 1F;
        }

        private void ResetSubcategoryScrollview()
        {
            this._view.SubcategoriesScrollview.NormalizedHorizontalPosition = 1F;
        }
    }
}
