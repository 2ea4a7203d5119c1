namespace GameLogic
{
    /// <summary>
    /// A profile slot: defined when it holds a profile.
    /// </summary>
    public class ProfileRecord
    {
        public readonly Profile Profile;

        public ProfileRecord(Profile profile)
        {
            Profile = profile;
        }

        public bool IsDef()
        {
            return Profile != null;
        }

        public bool IsUndef()
        {
            return Profile == null;
        }
    }
}
