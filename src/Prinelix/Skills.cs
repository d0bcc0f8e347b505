/*
 * Unity component that keeps skill points per SkillCategoryType and exposes static calls to add
 * points, read a category's level and check whether a skill is unlocked. As an ISaveable it
 * exchanges its state with the save system through Save and Load, which produce and consume a
 * JObject.
 */
using System.Collections.Generic;
using Prinelix.Events;
using Prinelix.Serialization.Json;
using UnityEngine;

namespace Prinelix
{
	public class Skills : MonoBehaviour, ISaveable
	{
		public Dictionary<SkillCategoryType, List<int>> _skillPoints;


		Dictionary<SkillCategoryType, SkillCategory> _skills;

		static public void AddSkillPoints(SkillCategoryType type, int points)
		{
            
		}

		static public int GetSkillLevel(SkillCategoryType type)
		{
			return 0;
		}

		static public bool CheckSkillUnlocked(SkillType type)
		{

			return true;
		}

		public JObject Save()
		{
			throw new System.NotImplementedException();
		}

		public void Load(JObject data)
		{
			throw new System.NotImplementedException();
		}
	}
}
