using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prinelix.Example;
using Prinelix.Serialization.Json;
using Prinelix.UI;
using Rewired;
using UnityEngine;
using Xunit;

namespace Prinelix.Tests
{
	/// <summary>
	/// The options menu of the main-menu scene: its view and the five panel presenters with their
	/// views, every serialized widget filled in as the scene holds it (prefabs under an inactive
	/// holder), on the input data of <see cref="InputRig"/> and the dialogue host of the start.
	/// </summary>
	public class InputMenuTests : EngineTest
	{
		private readonly OptionsMenuPresenter _menu;
		private readonly UOptionsMenuViewAdapter _view;

		public InputMenuTests()
		{
			_menu = Compose(out _view);
		}

		/// <summary>Composes the options menu and gives its presenter and view.</summary>
		internal static OptionsMenuPresenter Compose(out UOptionsMenuViewAdapter optionsView)
		{
			InputRig.Configure(1);
			Scenes.BuildCommon();
			new GameObject("RewiredOptions").AddComponent<RewiredOptions>();

			var root = new GameObject("OptionsMenu");
			root.SetActive(false);
			var menu = root.AddComponent<OptionsMenuPresenter>();
			foreach (Type panel in new[] { typeof(GeneralMenuPresenter), typeof(GraphicsMenuPresenter), typeof(AudioMenuPresenter), typeof(InputMenuPresenter), typeof(AboutMenuPresenter) })
			{
				Component presenter = root.AddComponent(panel);
				if (panel != typeof(AboutMenuPresenter))
					SceneBuilder.Set(presenter, "_optionsMenuPresenter", menu);
				else
					SceneBuilder.Set(presenter, "_view", Part(typeof(UAboutView), root, "AboutView", 0));
				Fill(presenter, root, 0);
				SceneBuilder.Set(menu, "_" + char.ToLower(panel.Name[0]) + panel.Name.Substring(1), presenter);
			}
			foreach (Type view in new[] { typeof(UGeneralMenuViewAdapter), typeof(UGraphicsMenuViewAdapter), typeof(UAudioMenuViewAdapter), typeof(UInputMenuViewAdapter) })
				Fill(Part(view, root, view.Name, 0), root, 0);
			optionsView = (UOptionsMenuViewAdapter)Part(typeof(UOptionsMenuViewAdapter), root, "OptionsView", 0);
			Fill(optionsView, root, 0);
			root.SetActive(true);
			Engine.Frame();
			return menu;
		}

		/// <summary>A child object holding the component, its serialized parts filled in.</summary>
		private static Component Part(Type type, GameObject parent, string name, int depth)
		{
			var child = SceneBuilder.Child(parent, name);
			Component component = type == typeof(Transform) || type == typeof(RectTransform) ? child.transform : child.GetComponent(type) ?? child.AddComponent(type);
			if (component is MonoBehaviour)
				Fill(component, child, depth + 1);
			return component;
		}

		/// <summary>
		/// Fills the empty serialized object fields: objects, transforms and components become
		/// children (fields named as prefabs go under an inactive holder); presenters are left to
		/// the caller.
		/// </summary>
		private static void Fill(Component target, GameObject owner, int depth)
		{
			for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) || field.GetValue(target) as UnityEngine.Object != null || depth > 4)
						continue;
					Type fieldType = field.FieldType;
					GameObject parent = owner;
					if (field.Name.Contains("Prefab"))
					{
						parent = SceneBuilder.Child(owner, "Prefabs", false);
					}
					if (fieldType == typeof(GameObject))
						field.SetValue(target, SceneBuilder.Child(parent, field.Name));
					else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && !fieldType.Name.EndsWith("Presenter"))
						field.SetValue(target, Part(fieldType, parent, field.Name, depth));
				}
			}
		}

		private static ActionElementMap JumpKey()
		{
			return InputRig.KeyboardBinding(RewiredMapCategory.Default, RewiredAction.Jump);
		}

		[Fact]
		public void RemapButtonTakesTheNextKeyAndApplySavesIt()
		{
			_menu.Show(ReInput.players.GetPlayer(0));
			_view.InputButton.PerformClick();
			Engine.Frame();

			TMPInputFieldButtonViewAdapter jump = UnityEngine.Object.FindObjectsOfType<TMPInputFieldButtonViewAdapter>().Single(button => button.Info?.ActionId == RewiredAction.Jump && button.Info.ControllerMap.controllerType == ControllerType.Keyboard);
			Assert.Equal("Q", jump.Text);
			jump.PerformClick();
			Engine.Frame();
			// The reassign dialogue's first button: Reassign.
			DialogueBox.ActiveDialogueBox.GetComponentsInChildren<UnityEngine.UI.Button>()[0].onClick.Invoke();
			ReInput.StandIn.SetKey(KeyCode.E, true);
			Engine.Run(2);

			Assert.Equal("E", jump.Text);
			Assert.Equal(KeyCode.E, JumpKey().keyCode);
			Assert.True(_view.ApplyButton.Enabled);
			_view.ApplyButton.PerformClick();
			JObject input = new JObject(File.ReadAllText(FilePath.OPTIONS_FILE)).GetField("Input");
			Assert.Contains("\"elementIdentifierId\":" + (int)KeyCode.E, input.GetField("RewiredData").GetField("KeyboardMaps").ToString());
		}

		[Fact]
		public void RemovedOrUnappliedBindingsAreDroppedOnLeaving()
		{
			Options.Save();
			_menu.Show(ReInput.players.GetPlayer(0));
			_view.InputButton.PerformClick();
			Engine.Frame();
			TMPInputFieldButtonViewAdapter jump = UnityEngine.Object.FindObjectsOfType<TMPInputFieldButtonViewAdapter>().Single(button => button.Info?.ActionId == RewiredAction.Jump && button.Info.ControllerMap.controllerType == ControllerType.Keyboard);

			jump.PerformClick();
			Engine.Frame();
			// Remove.
			DialogueBox.ActiveDialogueBox.GetComponentsInChildren<UnityEngine.UI.Button>()[1].onClick.Invoke();
			Assert.Equal("...", jump.Text);
			Assert.Equal(KeyCode.None, JumpKey().keyCode);

			jump.PerformClick();
			ReInput.StandIn.SetKey(KeyCode.G, true);
			Engine.Run(2);
			Assert.Equal("G", jump.Text);

			// Back, then No to saving: the saved binding comes back.
			_view.BackButton.PerformClick();
			Engine.Frame();
			DialogueBox.ActiveDialogueBox.GetComponentsInChildren<UnityEngine.UI.Button>()[1].onClick.Invoke();
			Assert.Equal(KeyCode.Q, JumpKey().keyCode);
		}
	}
}
