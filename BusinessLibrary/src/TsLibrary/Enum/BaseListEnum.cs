namespace no.telsavia.handterminal.TsLibrary.Enum
{
    /// <summary>
    /// One value per list screen built on ActivityBaseList. CampaignActivity is the name the base
    /// list tests for the campaign screen, which sets Campaign; both are the same value.
    /// </summary>
    public enum BaseListEnum
    {
        Telling,
        Kasse,
        Bestilling,
        Smartutvalg,
        Campaign,
        CampaignActivity = Campaign
    }
}
