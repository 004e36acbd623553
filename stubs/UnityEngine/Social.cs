// Stand-in for UnityEngine.Social (and SocialPlatforms.ILocalUser): signs in and prints what it is sent ("social: ...").
using System;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		// Tests set this false to make the next sign-ins fail.
		public static bool signInSucceeds = true;

		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		// Reports succeed while signed in, as the platform only takes them from a signed-in user.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("social: progress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
			if (callback != null) callback(user.authenticated);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("social: score " + score.ToString(CultureInfo.InvariantCulture) + " to " + board);
			if (callback != null) callback(user.authenticated);
		}

		// Signs in at once (the callback runs inside Authenticate); a failed sign-in leaves the user signed out.
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = signInSucceeds;
				Debug.Log("social: sign-in " + (authenticated ? "succeeded" : "failed"));
				if (callback != null) callback(authenticated);
			}
		}
	}
}
