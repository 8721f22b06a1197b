// SohoCalendar client script: the calendar that fills a SohoCalendar text box,
// in a popup window, drawn inline or in an in-page iframe.

// browser detection: Opera before 7 gets its iframe from sohocalendar.html
var ua = { oldOpera: /Opera[ \/][1-6]\./.test(navigator.userAgent) };

// .NET date format tokens that the calendar reads and writes
var SohoCalendarTokens = /yyyy|yy|MM|M|dd|d|HH|H|mm|m|ss|s/g;

/// settings: the object that Qualezo.OutputTemplate.html writes
function SohoCalendar(settings)
{
	for (var key in settings)
		this[key] = settings[key];
}//end function

/// Date of the text, read with the date format; today when it does not match.
SohoCalendar.prototype.parse = function(text)
{
	var names = [];
	var re = this.dateformat.replace(/[.*+?^${}()|[\]\\\/-]/g, '\\$&').replace(SohoCalendarTokens, function(token)
	{
		names.push(token);
		return '(\\d+)';
	});
	var match = new RegExp('^\\s*' + re + '\\s*$').exec(text), now = new Date();
	if (!match)
		return now;
	var v = { y: now.getFullYear(), M: now.getMonth() + 1, d: now.getDate(), H: 0, m: 0, s: 0 };
	for (var i = 0; i < names.length; i++)
		v[names[i].charAt(0)] = parseInt(match[i + 1], 10) + (names[i] == 'yy' ? 2000 : 0);
	var date = new Date(v.y, v.M - 1, v.d, v.H, v.m, v.s);
	return date.getMonth() == v.M - 1 ? date : now;
}//end function

/// Text of the date in the date format.
SohoCalendar.prototype.format = function(date)
{
	var v = { y: date.getFullYear(), M: date.getMonth() + 1, d: date.getDate(), H: date.getHours(), m: date.getMinutes(), s: date.getSeconds() };
	return this.dateformat.replace(SohoCalendarTokens, function(token)
	{
		var text = String(v[token.charAt(0)]);
		if (token == 'yy')
			return text.substr(2);
		return token.length == 2 && text.length < 2 ? '0' + text : text;
	});
}//end function

/// Absolute url of a template file, so that it also holds in a popup window.
SohoCalendar.prototype.url = function(path)
{
	var a = document.createElement('a');
	a.href = /^(\/|\w+:)/.test(path) ? path : this.templatepath + path;
	return a.href;
}//end function

/// Writes a blank page with the calendar's css into doc; returns its body.
SohoCalendar.prototype.write_doc = function(doc)
{
	doc.open();
	doc.write('<html><head><title>Calendar</title><link href="' + this.url('sohocalendar.css') + '" rel="stylesheet" type="text/css"></head><body style="margin:0"></body></html>');
	doc.close();
	return doc.body;
}//end function

/// Opens the calendar in a popup window.
SohoCalendar.prototype.popup = function(id)
{
	var win = window.open('', id + '_win', 'width=' + this.windowwidth + ',height=' + this.windowheight + ',resizable=yes,scrollbars=yes');
	this.close = function() { win.close(); };
	this.show(document.getElementById(id), this.write_doc(win.document));
	win.focus();
}//end function

/// Draws the calendar under the text box, while the page loads.
SohoCalendar.prototype.inline_create = function(doc, id)
{
	doc.write('<div id="' + id + '_cal"></div>');
	this.show(doc.getElementById(id), doc.getElementById(id + '_cal'));
}//end function

/// Shows the calendar in the page's hidden iframe.
SohoCalendar.prototype.innerpopup = function(id, frameid)
{
	var frame = document.getElementById(frameid), doc = frame.contentWindow.document;
	frame.style.width = this.windowwidth + 'px';
	frame.style.height = this.windowheight + 'px';
	this.close = function() { frame.style.visibility = 'hidden'; };
	this.show(document.getElementById(id), ua.oldOpera ? doc.body : this.write_doc(doc));
	frame.style.visibility = 'visible';
}//end function

SohoCalendar.prototype.show = function(target, container)
{
	this.target = target;
	this.container = container;
	this.date = this.parse(target.value);
	var self = this;
	function source(e)
	{
		e = e || window.event;
		return e.target || e.srcElement;
	}
	container.onclick = function(e)
	{
		var el = source(e);
		if (el.getAttribute('step'))
			self.move(self.date.getFullYear(), self.date.getMonth() + parseInt(el.getAttribute('step'), 10));
		else if (el.getAttribute('day'))
			self.pick(new Date(self.date.getFullYear(), self.date.getMonth(), parseInt(el.getAttribute('day'), 10)));
	};
	container.onchange = function(e)
	{
		var lists = container.getElementsByTagName('select');
		if (source(e).tagName == 'SELECT')
			self.move(parseInt(lists[1].value, 10), parseInt(lists[0].value, 10));
	};
	this.draw();
}//end function

/// Shows month m of year y, keeping the day where the month has it.
SohoCalendar.prototype.move = function(y, m)
{
	var last = new Date(y, m + 1, 0);
	this.date = this.time(new Date(last.getFullYear(), last.getMonth(), Math.min(this.date.getDate(), last.getDate())));
	this.draw();
}//end function

/// Sets the hour and minute of the time fields, else of the date shown, on date.
SohoCalendar.prototype.time = function(date)
{
	var fields = this.container.getElementsByTagName('input');
	if (fields.length)
		date.setHours(parseInt(fields[0].value, 10) || 0, parseInt(fields[1].value, 10) || 0);
	else
		date.setHours(this.date.getHours(), this.date.getMinutes());
	return date;
}//end function

/// Writes the date clicked (with the time fields) into the text box.
SohoCalendar.prototype.pick = function(date)
{
	this.date = this.time(date);
	this.target.value = this.format(date);
	this.draw();
	if (this.close)
		this.close();
}//end function

SohoCalendar.prototype.draw = function()
{
	var y = this.date.getFullYear(), m = this.date.getMonth(), i;
	var style = this.bordercolor ? 'border-color:' + this.bordercolor + ';' : '';
	if (this.opacity)
		style += 'opacity:' + this.opacity / 100 + ';filter:alpha(opacity=' + this.opacity + ');';
	var html = '<table width="' + this.tablewidth + '" border="' + this.borderwidth + '" cellspacing="0" cellpadding="2" style="' + style + '"><tr class="' + this.headerclass + '">';
	if (this.headertype == 'comboboxes')
	{
		html += '<td colspan="7" align="center"><select>';
		for (i = 0; i < 12; i++)
			html += '<option value="' + i + '"' + (i == m ? ' selected' : '') + '>' + this.monthnames[i] + '</option>';
		html += '</select> <select>';
		for (i = Math.min(this.yearrange[0], y); i <= Math.max(this.yearrange[1], y); i++)
			html += '<option value="' + i + '"' + (i == y ? ' selected' : '') + '>' + i + '</option>';
		html += '</select></td>';
	}
	else
	{
		var buttons = [['imgprevy', -12, '&lt;&lt;'], ['imgprevm', -1, '&lt;'], ['imgnextm', 1, '&gt;'], ['imgnexty', 12, '&gt;&gt;']], cells = [], span = 7;
		for (i = 0; i < 4; i++)
			if (this[buttons[i][0]])
			{
				cells[i] = '<td align="center"><img src="' + this.url(this[buttons[i][0]]) + '" step="' + buttons[i][1] + '" alt="' + buttons[i][2] + '" style="cursor:pointer"></td>';
				span--;
			}
		html += (cells[0] || '') + (cells[1] || '') + '<td colspan="' + span + '" align="center">' + this.monthnames[m] + ' ' + y + '</td>' + (cells[2] || '') + (cells[3] || '');
	}
	html += '</tr><tr>';
	for (i = 0; i < 7; i++)
		html += '<td class="' + this.daynameclass + '" align="center">' + this.daynames[(this.firstday + i) % 7] + '</td>';
	var first = 1 - (new Date(y, m, 1).getDay() - this.firstday + 7) % 7, today = new Date();
	for (i = 0; i < 42; i++)
	{
		var day = new Date(y, m, first + i), weekend = day.getDay() == 0 || day.getDay() == 6, cls;
		if (day.toDateString() == today.toDateString())
			cls = this.currentdayclass;
		else if (day.getMonth() == m)
			cls = weekend ? this.weekendclass : this.workdayclass;
		else
			cls = weekend ? this.weekendotherclass : this.workdayotherclass;
		html += (i % 7 ? '' : '</tr><tr>') + '<td class="' + cls + '" day="' + (first + i) + '" align="center">' + day.getDate() + '</td>';
	}
	html += '</tr>';
	if (this.showtime)
		html += '<tr><td colspan="7" align="center">Time: <input size="2" maxlength="2" value="' + this.date.getHours() + '"> : <input size="2" maxlength="2" value="' + this.date.getMinutes() + '"></td></tr>';
	this.container.innerHTML = html + '</table>';
}//end function
