/*
 * Carcass ragdoll that can be skinned for meat and leather. It exposes skinning rewards set in the
 * inspector through the skinnable interfaces, and it saves both the physics state of its children
 * and its skinning state. Save writes Ragdolls and Skinnable fields. Load restores skinning at
 * once and queues the ragdoll state for the loader's physical loading pass.
 */
using Prinelix;
using Prinelix.Utilities;
using Prinelix.Serialization.Json;
using UnityEngine;
using UnityEngine.Events;

public class InteractiveObject_RAGDOLL : InteractiveObject, IRagdoll, ISkinnable, IDisintegratable, INeedSkills
{
	// Skinning settings
	[SerializeField][Header("SKINNING")] SkinningRewardType _meatType = default(SkinningRewardType);
	[SerializeField] SkillType _skillRequired = default(SkillType);
	[SerializeField] bool _canSkin = false;
	[SerializeField] int _quantity = 0;
	[SerializeField] int _leatherQuantity = 0;
	[SerializeField][HideInInspector] UnityEvent _onSkinned = default(UnityEvent);

	[PREFAB_PROCESSOR_GetComponentsInChildren][SerializeField] protected RagdollChild[] _ragdollChildren = null;


	public SkinningRewardType MeatType { get { return _meatType; } }
	public SkillType SkillRequired { get { return _skillRequired; } }
	/// <summary>
	/// CanSkin and LeatherQuantity can be changed at runtime, while meat type, required skill and
	/// Quantity come only from the inspector.
	/// </summary>
	public bool CanSkin { get { return _canSkin; } set { _canSkin = value; } }
	public int Quantity { get { return _quantity; } }
	public int LeatherQuantity { get { return _leatherQuantity; } set { _leatherQuantity = value; } }
	public int Skinned { get; set; }
	public int FailedAttempts { get; set; }

	public UnityEvent OnSkinned => _onSkinned;
	public RagdollChild[] RagdollChildren { get { return _ragdollChildren; } }


    public override JObject Save()
    {
        var data = base.Save();
        var ragdollData = this.SaveRagdoll();
        data.AddField("Ragdolls", ragdollData);
        var skinnableData = this.SaveSkinnable();
        data.AddField("Skinnable", skinnableData);
        return data;
    }

    public override void Load(JObject data)
    {
        base.Load(data);
        var skinnableData = data.GetField("Skinnable");
        if (skinnableData != null)
        {
            // Either field may be missing, and each is restored only when present.
            this.LoadSkinnable(skinnableData);
        }
        var ragdollData = data.GetField("Ragdolls");
        if(ragdollData != null)
        {
            // The field names Ragdolls and Skinnable must stay in step with those written by Save.
            LevelLoader.CurrentLoader.PhysicalLoading.Add(() =>
            {
                this.LoadRagdoll(ragdollData);
            });
        }
    }
}
