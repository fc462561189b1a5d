/*
 * Drives the list page through the shared running module to check that menu access decides whether
 * the list opens, that the payee, unit and set-flag filters narrow the grid, that paging works by
 * query string, and that a return address restores the last search. Each test opens its own
 * Browser, so it starts with a fresh session, then issues GETs and form posts and reads the grid
 * rows and the pagination total. The expected counts come from the data the fixture's new database
 * starts with.
 */
using Xunit;

namespace ModuleTests;

/// <summary>
/// Marking the class with this collection makes it share the one ModuleFixture server with the
/// other test classes, and xUnit runs the classes of a collection one after another.
/// </summary>
[Collection("module")]
public class ListPageTests(ModuleFixture module)
{
    [Fact]
    public async Task MenuAccessDecidesWhetherTheListOpens()
    {
        var browser = module.NewBrowser();
        await browser.Get("Default.aspx?MenuID=M1");
        Assert.NotNull(browser.Page.GetElementById("pnlSearch"));
        Assert.NotEmpty(browser.Rows());

        // The same session then asks for menu M3, which shows the permission message and no grid,
        // so access is decided per menu and not per session.
        await browser.Get("Default.aspx?MenuID=M3");
        Assert.Contains("您沒有權限進入此單元。", browser.Html);
        Assert.Null(browser.Page.GetElementById("GridView1"));
    }

    [Fact]
    public async Task SearchByPayeeNarrowsTheGridAndItsCount()
    {
        var browser = module.NewBrowser();
        await browser.Get("Default.aspx?MenuID=M1");
        // ItemsCount is the total across all pages: here it is 11, while a page shows only 10
        // rows.
        Assert.Equal(11, browser.ItemsCount);

        // A partial payee name is enough: both matching rows carry the longer name "台北職訓協會" in
        // column 6.
        await browser.Post("btnSearch", ("txttsbPayeeName", "台北職訓"));
        Assert.Equal(2, browser.ItemsCount);
        Assert.All(browser.Rows(), row => Assert.Equal("台北職訓協會", row[6]));

        await browser.Post("btnSearchClear");
        Assert.Equal("", browser.Value("txttsbPayeeName"));
        Assert.Equal(11, browser.ItemsCount);
    }

    [Fact]
    public async Task UnitAndSetFlagFiltersExcludeOtherDecisions()
    {
        var browser = module.NewBrowser();
        await browser.Get("Default.aspx?MenuID=M2");
        await browser.Post("btnSearch", ("ddltsbWorkUnitNo", "B02"));
        Assert.Equal(2, browser.ItemsCount);
        Assert.All(browser.Rows(), row => Assert.Equal("B02", row[3]));

        // Passing "" for the unit replaces the B02 posted before, so only the set-flag filter
        // applies, and column 8 shows each row's flag.
        await browser.Post("btnSearch", ("ddltsbWorkUnitNo", ""), ("ddltsbSetFlag", "1"));
        Assert.Contains(browser.Rows(), row => row[1] == "勞字第1150003號");
        Assert.All(browser.Rows(), row => Assert.Equal("1", row[8]));
        Assert.True(browser.ItemsCount < 14);
    }

    [Fact]
    public async Task SecondPageShowsTheNextRows()
    {
        var browser = module.NewBrowser();
        await browser.Get("Default.aspx?MenuID=M1");
        var first = browser.Rows().Select(r => r[1]).ToList();
        Assert.Equal(10, first.Count);

        // pageIndex is zero-based, so index 1 holds only the 11th decision, while the total stays
        // 11.
        await browser.Get("Default.aspx?MenuID=M1&pageIndex=1&selectedIndex=0");
        Assert.Equal(new[] { "勞字第1150011號" }, browser.Rows().Select(r => r[1]));
        Assert.Equal(11, browser.ItemsCount);
    }

    [Fact]
    public async Task ReturnWithPageIndexRestoresTheSearchAndTheRowLinkMarksItsRow()
    {
        var browser = module.NewBrowser();
        await browser.Get("Default.aspx?MenuID=M1");
        await browser.Post("btnSearch", ("txttsbPayeeName", "台北職訓"));

        // A GET carrying pageIndex restores the earlier search from the session: the box is
        // refilled and the count is 2 again without a new post.
        await browser.Get("Default.aspx?MenuID=M1&pageIndex=0");
        Assert.Equal("台北職訓", browser.Value("txttsbPayeeName"));
        Assert.Equal(2, browser.ItemsCount);

        // Following the grid's second link keeps the restored search and marks the second row with
        // V in its first cell, while the other row still shows 選.
        await browser.Get(browser.Page.QuerySelectorAll("#GridView1 a")[1].GetAttribute("href"));
        Assert.Equal(2, browser.ItemsCount);
        Assert.Equal(new[] { "選", "V" }, browser.Rows().Select(r => r[0]));
    }
}
