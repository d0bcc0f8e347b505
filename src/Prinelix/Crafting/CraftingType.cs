/*
 * Holds a pair of an AttributeType and an InteractiveType and compares, hashes, names, saves and
 * loads that pair. Unity stores only the two name strings, and the enum fields are rebuilt from
 * them after deserialization. The property setters and OnBeforeSerialize keep the strings in step
 * with the enums. Equals treats a None half on either side as a wildcard. Save and Load carry the
 * same pair in a JSON object under "IType" and "MType".
 */
using System;
using Prinelix.Serialization.Json;
using Prinelix.Utilities.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;
using JSonSerializer = Prinelix.Serialization.Json.JSerializer;

namespace Prinelix.Crafting
{
	[Serializable, InlineProperty]
	public class CraftingType : IEquatable<CraftingType>, ISaveable, ISerializationCallbackReceiver
	{
		public CraftingType (AttributeType attributeType, InteractiveType interactiveType)
		{
			AttributeType = attributeType;
			InteractiveType = interactiveType;
		}
		
		#region EMPTY

		/// <summary>
		/// One shared instance with both halves None.
		/// </summary>
		public static CraftingType Empty { get; } = new CraftingType(AttributeType.None, InteractiveType.None);

		#endregion
		
		#region SERIALIZATION

		/// <summary>
		/// Not stored by Unity; rebuilt in OnAfterDeserialize and shown through ShowInInspector.
		/// </summary>
		[NonSerialized, VerticalGroup("CraftingType", PaddingTop = -6f, PaddingBottom = 6f), HorizontalGroup("CraftingType/Props"), TitleGroup("Attribute", GroupID = "CraftingType/Props/Attribute", HorizontalLine = false, BoldTitle = false), ShowInInspector, HideLabel, GUIColor("GetAttributeColor")] 
		private AttributeType _attributeType;
		[NonSerialized, VerticalGroup("CraftingType"), TitleGroup("Interactive", GroupID = "CraftingType/Props/Interactive", HorizontalLine = false, BoldTitle = false), ShowInInspector, HideLabel, GUIColor("GetInteractiveColor")]  
		private InteractiveType _interactiveType;
		/// <summary>
		/// The stored form of each half, kept hidden in the inspector.
		/// </summary>
		[TitleGroup("Attribute", GroupID = "CraftingType/Props/Attribute"), ReadOnly, HideLabel, GUIColor("GetAttributeBackingColor"), SerializeField, HideInInspector] 
		private string _mTypeId;
		[TitleGroup("Interactive", GroupID = "CraftingType/Props/Interactive"), ReadOnly, HideLabel, GUIColor("GetInteractiveBackingColor"), SerializeField, HideInInspector] 
		private string _iTypeId;
		
		void ISerializationCallbackReceiver.OnBeforeSerialize ()
		{
			_mTypeId = _attributeType.ToString();
			_iTypeId = _interactiveType.ToString();
		}

		/// <summary>
		/// Enum.Parse here ignores case. A null or unknown name throws an ArgumentException, which
		/// is logged and turned into INVALID. The fields are set directly, so the strings keep
		/// their stored text.
		/// </summary>
		void ISerializationCallbackReceiver.OnAfterDeserialize ()
		{
			try
			{
				_attributeType = (AttributeType) Enum.Parse(typeof(AttributeType), _mTypeId, true);
			}
			catch (ArgumentException argEx)
			{
				Debug.LogError("CraftingType:: Invalid or missing attribute type.\n" + argEx.Message);
				_attributeType = AttributeType.INVALID;
			}

			try
			{
				_interactiveType = (InteractiveType) Enum.Parse(typeof(InteractiveType), _iTypeId, true);
			}
			catch (ArgumentException argEx)
			{
				Debug.LogError("CraftingType:: Invalid or missing interactive type.\n" + argEx.Message);
				_interactiveType = InteractiveType.INVALID;
			}
		}
		
		// ReSharper disable once UnusedMember.Local
		Color GetAttributeColor ()
		{
			return _attributeType == AttributeType.INVALID
				? Color.red
				: GUI.color;
		}
		
		// ReSharper disable once UnusedMember.Local
		Color GetInteractiveColor ()
		{
			return _interactiveType == InteractiveType.INVALID
				? Color.red
				: GUI.color;
		}
		
		// ReSharper disable once UnusedMember.Local
		Color GetAttributeBackingColor ()
		{
			// Turns red when the stored name differs from the parsed value's name, for example a
			// name stored in different casing.
			return _mTypeId != _attributeType.ToString()
				? Color.red
				: GUI.color;
		}
		
		// ReSharper disable once UnusedMember.Local
		Color GetInteractiveBackingColor ()
		{
			return _iTypeId != _interactiveType.ToString()
				? Color.red
				: GUI.color;
		}

		#endregion
		
		#region PROPERTIES

		public AttributeType AttributeType
		{
			get => _attributeType;
			// Writing through this setter also refreshes the stored string, so Load and the
			// constructor keep both forms in step.
			set
			{
				_attributeType = value;
				_mTypeId = _attributeType.ToString();
			}
		}

		public InteractiveType InteractiveType
		{
			get => _interactiveType;
			set
			{
				_interactiveType = value;
				_iTypeId = _interactiveType.ToString();
			}
		}

		#endregion
		
		#region EQUALITY

		public override bool Equals (object obj)
		{
			return obj is CraftingType craftingType
				? Equals(craftingType)
				: false;
		}
		
		public bool Equals (CraftingType craftingType)
		{
			// A null argument is never equal. Otherwise the comparison goes to the pairwise rules
			// below.
			return object.ReferenceEquals(craftingType, null)
				? false
				: Equals(craftingType.AttributeType, craftingType.InteractiveType);
		}

		/// <summary>
		/// If types don't match return true so we can the other type to match and skip if it's None.
		/// Otherwise we should return that both matched or none was none.
		/// </summary>
		public bool Equals (AttributeType attributeType, InteractiveType interactiveType)
		{
			//  None Interactive testing
			if ((AttributeType == AttributeType.None && InteractiveType != InteractiveType.None) 
				|| (attributeType == AttributeType.None && interactiveType != InteractiveType.None)) return InteractiveType == interactiveType;

			//  None Attribute testing
			if ((AttributeType != AttributeType.None && InteractiveType == InteractiveType.None) 
				|| (attributeType != AttributeType.None && interactiveType == InteractiveType.None)) return AttributeType == attributeType;

			//  Brute force testing
			return AttributeType == attributeType 
				&& InteractiveType == interactiveType;
		}
		
		public static bool operator == (CraftingType a, CraftingType b)
		{
			// Two null references count as equal. A null left side against a non-null right side
			// is unequal.
			return object.ReferenceEquals(a, null)
				? object.ReferenceEquals(b, null)
				: a.Equals(b);
		}
		
		public static bool operator != (CraftingType a, CraftingType b)
		{
			return !(a == b);
		}

		public override int GetHashCode ()
		{
			// Combines the halves as (13 * 7 + a) * 7 + i, where a and i are the enum hash codes.
			var hash = 13;
			hash = hash * 7 + AttributeType.GetHashCode();
			hash = hash * 7 + InteractiveType.GetHashCode();
			return hash;
		}
		
		public override string ToString ()
		{
			string attributeDescription = Reflection.GetAttribute<DescriptionAttribute>(AttributeType).Text;
			string interactiveDescription = Reflection.GetAttribute<DescriptionAttribute>(InteractiveType).Text;
			// Joins the DescriptionAttribute text of both values. Trim drops the stray space when
			// either text is blank.
			return $"{attributeDescription} {interactiveDescription}".Trim();
		}

		#endregion
		
		#region SAVE & LOAD

		public JObject Save ()
		{
			var jData = new JObject();
			
			jData.AddField("IType", JSonSerializer.Serialize(InteractiveType));
			jData.AddField("MType", JSonSerializer.Serialize(AttributeType));
			
			return jData;
		}
		
		public void Load (JObject data)
		{
			// A missing field leaves the current value unchanged. Unlike OnAfterDeserialize, this
			// parse is case-sensitive, and a bad name becomes INVALID without logging.
			JObject iData = data.GetField("IType");
			if (iData != null)
			{
				try
				{
					InteractiveType = (InteractiveType) Enum.Parse(typeof(InteractiveType), iData.GetValue<string>());
				}
				catch (ArgumentException)
				{
					InteractiveType = InteractiveType.INVALID;
				}
			}
			
			JObject mData = data.GetField("MType");
			if (mData != null)
			{
				try
				{
					AttributeType = (AttributeType) Enum.Parse(typeof(AttributeType), mData.GetValue<string>());
				}
				catch (ArgumentException)
				{
					AttributeType = AttributeType.INVALID;
				}
			}
		}
		
		#endregion
	}
}
