/*
 * Tests the memo picker and the xls export of the print page. The picker echoes its KeyWord.
 * Posting checked rows returns their codes and closes the parent's Kendo window. The export is
 * read back with NPOI's HSSF workbook, and its columns are found by their header text.
 */
using NPOI.HSSF.UserModel;
using Xunit;

namespace ModuleTests;

[Collection("module")]
public class MemoAndPrintTests(ModuleFixture module)
{
    [Fact]
    public async Task CheckedMemoCodesAreReturnedAndTheWindowCloses()
    {
        var browser = module.NewBrowser();
        await browser.Get("Memo.aspx?KeyWord=" + Uri.EscapeDataString("備註"));
        Assert.Equal("備註", browser.Page.GetElementById("lblKeyWord").TextContent);
        // The checkboxes are posted by their generated row names, so checking the first and fourth
        // data rows sends back their codes joined with a comma.
        await browser.Post("btnReturnSelectData", ("GridView1$ctl02$chkNo", "on"), ("GridView1$ctl05$chkNo", "on"));

        Assert.Equal("A1,B2", browser.Value("txtReturnData"));
        Assert.Contains("parent.$('#selectMemo').data('kendoWindow').close();", browser.Html);
    }

    [Fact]
    public async Task ExportGivesAnXlsWithTheYearTitleAndTheMemoTexts()
    {
        var browser = module.NewBrowser();
        // Query builds the same Keys address that the list uses to open a decision.
        await browser.Get("Print.aspx?" + ModifyPageTests.Query("115_2_1_1_1_1"));
        await browser.Post("btnExport");

        Assert.Equal("application/vnd.ms-excel", browser.Response.Content.Headers.ContentType?.MediaType);
        Assert.Contains("tsbReportPara02.xls", browser.Response.Content.Headers.ContentDisposition?.ToString());
        var sheet = new HSSFWorkbook(new MemoryStream(browser.Body)).GetSheetAt(0);
        var header = sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToList();
        // Cell looks up the column by its header in row 0, so the assertions don't depend on
        // column order.
        string Cell(string column) => sheet.GetRow(1).GetCell(header.IndexOf(column)).StringCellValue;
        Assert.Equal("中華民國115年度", Cell("年度"));
        // The memo column expands each code into "code：text" on its own line, whereas the
        // unfinished-reason column keeps the bare code.
        Assert.Equal(string.Join(Environment.NewLine, "A1：經費已納入單位預算", "B1：依核定計畫辦理", "A2：計畫展延至次年度"), Cell("備註"));
        Assert.Equal("A2", Cell("計畫未完成原因"));
    }

    [Fact]
    public async Task ExportOfADecisionWithoutParametersSaysThereIsNoData()
    {
        var browser = module.NewBrowser();
        // This decision has no saved parameters, so the export returns the no-data message instead
        // of a file.
        await browser.Get("Print.aspx?" + ModifyPageTests.Query("115_4_1_1_1_1"));
        await browser.Post("btnExport");
        Assert.Contains("無資料可匯出。", browser.Html);
    }
}
