namespace Alrinor.Scanning.Data
{
    public static class IScanStoreExtensions
    {
        public static string GetChallengeForAuthentication(IScanStore scanStore)
        {
            return scanStore.GetChallengeForAuthentication();
        }
    }
}
