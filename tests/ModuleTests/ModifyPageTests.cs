/*
 * Exercises the parameter form of one decision, opened with the menu, Mod, FormStatus and JSON
 * Keys that the list sends. The tests cover a first save that inserts and a later save that
 * updates, the view and delete states, the pass flag that depends on the menu's mode, and refused
 * saves that must write nothing. ValidForm is the baseline post. A test changes fields by
 * appending pairs, and because Browser.Post drops earlier values with the same name, the last pair
 * wins. Each check reopens the page in a new session and reads back what the server stored.
 */
using System.Text.Json;
using AngleSharp.Html.Dom;
using Xunit;

namespace ModuleTests;

[Collection("module")]
public class ModifyPageTests(ModuleFixture module)
{
    /// <summary>The query that the list's buttons build from a row's tooltip year_apply_seq_decide_seq_mod.</summary>
    public static string Query(string tooltip, string formStatus = null)
    {
        // The tooltip splits into six integers: "115_5_1_1_1_2" gives year 115, apply no 5, apply
        // seq 1, decide no 1 and decide seq 1 in Keys, and Mod=2. A part that is not a number
        // makes int.Parse throw.
        var p = tooltip.Split('_').Select(int.Parse).ToArray();
        var keys = JsonSerializer.Serialize(new { tsbYear = p[0], tsbApplyNo = p[1], tsbApplySeq = p[2], tsbDecideNo = p[3], tsbDecideSeq = p[4] });
        // A null formStatus leaves FormStatus out of the address. Keys is escaped because the JSON
        // contains braces and quotes.
        return $"MenuID=M1&Mod={p[5]}" + (formStatus == null ? "" : "&FormStatus=" + Uri.EscapeDataString(formStatus)) + "&Keys=" + Uri.EscapeDataString(keys);
    }

    /// <summary>A save that passes every rule for a decision under 01/02 that is not audited on site.</summary>
    private static readonly (string, string)[] ValidForm =
    {
        ("rdbSubisdySelectMode", "2"), ("txtContractDate", "115/01/20"), ("txtContractBDate", "115/02/01"),
        ("txtContractEDate", "115/12/31"), ("rdbisBgt", "1"), ("rdbisAssess", "0"), ("rdbisFinish", "1"), ("rdbisClose", "1"),
        ("txtCloseDate", "115/12/01"), ("rdbExpenseDocCancelMode", "2"), ("rdbisMutiPlan", "0"), ("rdbisThreeYSamePlan", "0"),
        ("rdbisPayAbroadExpenses", "0"), ("txtisCheckMemo", "A1,B2"),
    };

    private async Task<Browser> Open(string tooltip, string formStatus = "編輯")
    {
        var browser = module.NewBrowser();
        await browser.Get("Modify.aspx?" + Query(tooltip, formStatus));
        return browser;
    }

    [Fact]
    public async Task FirstSaveInsertsTheParametersAndTheNextSaveUpdatesThem()
    {
        var browser = await Open("115_5_1_1_1_1");
        // Before any save the contract money is already shown with thousands separators, so it
        // comes from the decision itself.
        Assert.Equal("700,000", browser.Value("txtContractMoney"));
        await browser.Post("btnSave", ValidForm.Append(("txtExcuteEffects", "第一次")).ToArray());
        Assert.Contains("資料更新成功！", browser.Html);

        browser = await Open("115_5_1_1_1_1");
        Assert.Equal("115/02/01", browser.Value("txtContractBDate"));
        Assert.Equal("A1,B2", browser.Value("txtisCheckMemo"));
        Assert.Equal("1", browser.Checked("rdbisClose"));
        Assert.Equal("第一次", browser.Page.GetElementById("txtExcuteEffects").TextContent);
        // Only the changed fields are listed. The rest are posted as the page loaded them, which
        // are the values from the first save. Turning finish and close off with a blank close
        // date, an unfinished memo and an amount still passes the rules.
        await browser.Post("btnSave", ("txtExcuteEffects", "第二次"), ("rdbisFinish", "0"), ("rdbisClose", "0"),
            ("txtCloseDate", ""), ("txtunfinishMemo", "A2"), ("txtunfinishMoney", "12,000"));
        Assert.Contains("資料更新成功！", browser.Html);

        browser = await Open("115_5_1_1_1_1");
        Assert.Equal("第二次", browser.Page.GetElementById("txtExcuteEffects").TextContent);
        Assert.Equal("0", browser.Checked("rdbisClose"));
        Assert.Equal("", browser.Value("txtCloseDate"));
        Assert.Equal("12,000", browser.Value("txtunfinishMoney"));
    }

    [Fact]
    public async Task ViewShowsNoButtonsAndDeleteRemovesTheParameters()
    {
        var browser = await Open("115_6_1_1_1_1");
        await browser.Post("btnSave", ValidForm);
        Assert.Contains("資料更新成功！", browser.Html);

        // In view status the page renders neither button.
        browser = await Open("115_6_1_1_1_1", "檢視");
        Assert.Null(browser.Page.GetElementById("btnSave"));
        Assert.Null(browser.Page.GetElementById("btnDelete"));

        // In delete status only the delete button remains.
        browser = await Open("115_6_1_1_1_1", "刪除");
        Assert.Null(browser.Page.GetElementById("btnSave"));
        await browser.Post("btnDelete");
        Assert.Contains("資料刪除成功！", browser.Html);

        browser = await Open("115_6_1_1_1_1");
        // Checked returns null when no option in the list is checked, which here means the
        // parameters are gone.
        Assert.Null(browser.Checked("rdbSubisdySelectMode"));
    }

    [Theory]
    [InlineData("115_4_1_1_2_1", "新增", "1", "115/02/01")] // add status
    [InlineData("115_3_1_1_1_1", "編輯", "2", "")] // a plan under 04 closes with no contract dates
    public async Task SaveWritesTheParameters(string tooltip, string formStatus, string isBgt, string contractDates)
    {
        var browser = await Open(tooltip, formStatus);
        // Concat puts the dates and isBgt after ValidForm's, so they replace its values. The
        // second case clears all three dates.
        await browser.Post("btnSave", ValidForm.Concat(new[] { ("txtContractDate", contractDates), ("txtContractBDate", contractDates),
            ("txtContractEDate", contractDates), ("rdbisBgt", isBgt) }).ToArray());
        Assert.Contains("資料更新成功！", browser.Html);

        // Reading back in edit status shows the values saved under either status.
        browser = await Open(tooltip);
        Assert.Equal("115/12/01", browser.Value("txtCloseDate"));
    }

    [Fact]
    public async Task PassFlagIsEditableOnlyUnderAMenuOfMode2()
    {
        // Menu M1 is of mode 1, whatever Mod the address carries.
        var browser = await Open("115_5_1_1_1_2");
        Assert.True(((IHtmlInputElement)browser.Page.GetElementById("FormView1_chktsbPassFlag")).IsDisabled);

        // The same decision and Mod under menu M2 enables the checkbox, so the menu's mode
        // decides, not the address.
        await browser.Get("Modify.aspx?" + Query("115_5_1_1_1_2", "編輯").Replace("MenuID=M1", "MenuID=M2"));
        Assert.False(((IHtmlInputElement)browser.Page.GetElementById("FormView1_chktsbPassFlag")).IsDisabled);
    }

    [Theory]
    [InlineData("115_6_1_2_1_1", "預算已明列補(捐)助對象原因", "rdbSubisdySelectMode", "1")]
    [InlineData("115_2_1_2_1_1", "不用填寫： (1) 補助(訂約)日期", "rdbisBgt", "2")]
    [InlineData("115_1_1_1_1_1", "需填寫結案日期", "txtCloseDate", "")]
    public async Task RefusedSaveShowsItsAlertAndWritesNothing(string tooltip, string alert, string field, string value)
    {
        var browser = await Open(tooltip);
        // The appended field replaces ValidForm's value: in the third case the close date is
        // emptied while rdbisClose stays 1, and the close-date alert appears.
        await browser.Post("btnSave", ValidForm.Append((field, value)).ToArray());
        Assert.Contains(alert, browser.Html);
        Assert.DoesNotContain("資料更新成功！", browser.Html);

        browser = await Open(tooltip);
        // After the refused save no selection mode is stored for the decision.
        Assert.Null(browser.Checked("rdbSubisdySelectMode"));
    }
}
