/*
 * Empty serializable settings model with only a parameterless constructor.
 */
using System;

namespace tsbficSubisdyParaT.Web.ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    [System.Serializable]
    public class ViewPageSettingViewModel
    {
        public ViewPageSettingViewModel()
        {

        }

    }
}
