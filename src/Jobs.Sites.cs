
public static partial class Jobs
{
    /// <summary>
    /// Returns without yielding anything for a null or empty list.
    /// </summary>
    public static System.Collections.IEnumerator ApplySiteChange(System.Collections.Generic.List<QuavaRix.SiteChangeBase> changes)
    {
        if (changes == null || changes.Count == 0)
            yield break;

        for (int i = 0; i < changes.Count; ++i)
        {
            QuavaRix.SiteChangeBase siteChangeBase = changes[i];
            // Entries without SiteChangeAdd are skipped. Each add change opens its slot in
            // SiteManager and then in the animal group controller, as a Site InstanceID.
            if (siteChangeBase.SiteChangeAdd != null)
            {
                QuavaRix.SiteChangeAdd change = siteChangeBase.SiteChangeAdd;

                ManagerBase<SiteManager>.Instance.SetSiteOpened(change.FieldSlotRef);
                ManagerBase<AnimalManager>.Instance.GetAnimalGroupController().SetSiteOpened(new InstanceID(IdentifierType.Site, change.FieldSlotRef));
            }
        }
    }
}
