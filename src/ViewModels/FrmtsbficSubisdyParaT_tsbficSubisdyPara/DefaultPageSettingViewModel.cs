/*
 * Settings for the list page; PageSize defaults to 10 rows per page.
 */
namespace tsbficSubisdyParaT.Web.ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    [System.Serializable]
    public class DefaultPageSettingViewModel
    {
        public DefaultPageSettingViewModel()
        {
            this.PageSize = 10;
        }

        public int PageSize { get; set; }
    }
}
