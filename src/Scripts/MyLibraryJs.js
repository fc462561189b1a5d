// Client part of the pages: Kendo windows, the selected row's keys and the list's pager.
var MyLibraryJs = {
    JqPluginExt: {
        window: null,
        // Opens a page in a modal Kendo window.
        fnKendoWindowOpen: function (url, title) {
            var win = $('<div/>').appendTo(document.body).kendoWindow({
                title: title, iframe: true, content: url, modal: true, width: '90%', height: '85%',
                deactivate: function () { this.destroy(); }
            }).data('kendoWindow');
            MyLibraryJs.JqPluginExt.window = win;
            win.center().open();
        },
        fnKendoWindowClose: function () {
            if (MyLibraryJs.JqPluginExt.window) MyLibraryJs.JqPluginExt.window.close();
        },
        // Opens the memo picker in the #selectMemo window; what it returns goes into the field.
        fnMemoOpen: function (fieldId, keyWord) {
            var div = $('#selectMemo');
            var win = div.data('kendoWindow') || div.kendoWindow({ title: '備註代碼', iframe: true, modal: true, width: '70%', height: '70%' }).data('kendoWindow');
            win.unbind('close').bind('close', function () {
                var value = div.find('iframe')[0].contentWindow.document.getElementById('txtReturnData').value;
                if (value) $('#' + fieldId).val(value);
            });
            win.refresh({ url: 'Memo.aspx?KeyWord=' + encodeURIComponent(keyWord) }).center().open();
        }
    },
    // The keys of the selected row, from its tooltip year_apply_seq_decide_seq_mod.
    fnSelectedKeys: function () {
        var title = $('#GridView1 tr[title]').eq(+$('#divPagination').attr('selectedindex')).attr('title');
        if (!title) { alert('請先選擇資料。'); return null; }
        var p = title.split('_');
        return { Mod: p[5], Keys: JSON.stringify({ tsbYear: +p[0], tsbApplyNo: +p[1], tsbApplySeq: +p[2], tsbDecideNo: +p[3], tsbDecideSeq: +p[4] }) };
    },
    // Opens a page of this module for the selected row.
    fnOpenPage: function (page, title, formStatus) {
        var k = MyLibraryJs.fnSelectedKeys();
        if (!k) return;
        MyLibraryJs.JqPluginExt.fnKendoWindowOpen(page + '?MenuID=' + encodeURIComponent($('#hdfMenuID').val()) + '&Mod=' + k.Mod
            + (formStatus ? '&FormStatus=' + encodeURIComponent(formStatus) : '') + '&Keys=' + encodeURIComponent(k.Keys), title);
    },
    // Draws the pager from divPagination's attributes as links that set pageIndex.
    fnDrawPager: function () {
        var div = $('#divPagination');
        var size = +div.attr('pagesize'), count = +div.attr('itemscount'), index = +div.attr('pageindex');
        div.append('共 ' + count + ' 筆　');
        for (var i = 0; i < Math.ceil(count / size); i++) {
            var url = new URL(location.href);
            url.searchParams.set('pageIndex', i);
            url.searchParams.set('selectedIndex', 0);
            url.searchParams.delete('WIN');
            div.append(i === index ? $('<b/>').text(i + 1) : $('<a/>').attr('href', url.pathname + url.search).text(i + 1), ' ');
        }
    }
};
$(function () { if ($('#divPagination').length) MyLibraryJs.fnDrawPager(); });
