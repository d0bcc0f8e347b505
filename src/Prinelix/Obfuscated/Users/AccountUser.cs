using Prinelix.Obfuscated.Serialization;


using Sirenix.OdinInspector;

using UnityEngine;

#pragma warning disable 0618
#pragma warning disable 0649
#pragma warning disable 0219
#pragma warning disable 0169

namespace Prinelix.Obfuscated.Users
{
	public class AccountUser
	{
		private readonly IDRM _drm;
		private AccountUserStats _userStats = new AccountUserStats();

		public AccountUser(IDRM drm)
		{
			_drm = drm;
		}

		public IDRM Drm
		{
			get { return _drm; }
		}

		public string GetUserName()
		{
			return _drm.GetUserName();
		}

		public string GetUserId()
		{
			return _drm.GetUserId();
		}

		public AccountUserStats GetUserStats()
		{
			return _userStats;
		}
	}

	[System.Serializable]
	public class AccountUserStats
	{
		public const string PREFS_SESSION_KEY = "__aus_s";
		public const string PREFS_TOTAL_KEY = "__aus_t";
		
		[SerializeField]
		private Stats _sessionStats = new Stats();

		public Stats SessionStats
		{
			get { return _sessionStats; }
			set { _sessionStats = value; }
		}

		[SerializeField]
		private Stats _totalStats = new Stats();

		public Stats TotalStats
		{
			get { return _totalStats; }
			set { _totalStats = value; }
		}

		/// <summary>
		/// Session values already pushed into totals; the part of session beyond this is what still
		/// needs counting.
		/// </summary>
		private Stats _base = new Stats();

		/// <summary>
		/// Pushes what is new in session since the base to total, then sets the base to the current session
		/// </summary>
		public void Rebase()
		{
			// whatever we've got that's new in session, push it to totals and rebase
			Stats accumulated = _sessionStats - _base;
			_totalStats += accumulated;
			_base.Reset();

			// rebase should reset for next run but keep all the old variables and whatnot
			_base += _sessionStats;
		}

		public void Load()
		{
			Stats total = SavingUtilities.LoadFromPrefs<Stats>(PREFS_TOTAL_KEY);
			// A missing prefs entry keeps the current stats.
			if (total != null)
			{
				_totalStats = total;
			}

			Stats session = SavingUtilities.LoadFromPrefs<Stats>(PREFS_SESSION_KEY);
			if (session != null)
			{
				_sessionStats = session;
			}

			// The base starts at the loaded session so values already in the stored total are not
			// counted again.
			_base.Reset();
			_base += _sessionStats;
		}
	}
}
