/*
 * Empty serializable settings model that the Print page keeps in ViewState.
 */
using System;

namespace tsbficSubisdyParaT.Web.ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    [System.Serializable]
    public class ModifyPageSettingViewModel
    {
        public ModifyPageSettingViewModel()
        {

        }

    }
}
