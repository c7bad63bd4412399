// Part of the plain stand-in for the Logicweb framework (see README): the functions the pages' menus call.
var lwGridBase = '/symelin/common/controls/grid/';
function lwChecked(grid) {
	var ids = [], boxes = document.getElementsByName(grid + '_sel');
	for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
	return ids.join(',');
}
function lwGridAttr(grid, name) { var t = document.getElementById(grid); return t ? t.getAttribute(name) : ''; }
function lwOpen(url) { window.open(url, '_blank', 'width=600,height=400,resizable=yes'); }
function doDelete(grid, viewId) {
	lwOpen(lwGridBase + 'deleteobj.aspx?oId=' + viewId + '&IDS=' + encodeURIComponent(lwChecked(grid)));
}
function exportToExcel(grid, viewId) { location.href = lwGridBase + 'print_data.aspx?oId=' + viewId + lwGridAttr(grid, 'data-params'); }
function doBulkUpdate(grid, type, formId) {
	lwOpen(lwGridBase + 'bulkUpdate.aspx?type=' + type + '&oId=' + encodeURIComponent(formId || '') + '&view=' + lwGridAttr(grid, 'data-view') + '&IDS=' + encodeURIComponent(lwChecked(grid)));
}
function lwSubmit(action) { document.getElementById('logicWebAction').value = action; document.forms[0].submit(); }
// The opener of this window, or of the window this frame is in (a record opened on a form's navigation page).
function lwRefreshOpener(grid) { var o = window.top.opener; if (o && !o.closed) o.location.reload(); }
function lwPost(url, data) {
	var x = new XMLHttpRequest();
	x.open('POST', url, false);
	x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
	x.send(data);
	var m = x.responseXML ? x.responseXML.getElementsByTagName('msg')[0] : null;
	alert(m ? m.textContent : x.responseText);
	if (window.opener && !window.opener.closed) window.opener.location.reload();
}
