// The demo page as a browser posts it back; DEMO_URL points at the served DemoPage.aspx.
const test = require('node:test');
const assert = require('node:assert');

const url = process.env.DEMO_URL || 'http://127.0.0.1:8089/DemoPage.aspx';

// name -> value of the page's hidden and text inputs
function fields(html) {
	const form = {};
	for (const tag of html.match(/<input[^>]*>/g)) {
		const name = /name="([^"]*)"/.exec(tag), value = /value="([^"]*)"/.exec(tag);
		if (name && /type="(hidden|text)"/.test(tag)) form[name[1]] = value ? value[1].replace(/&amp;/g, '&') : '';
	}
	return form;
}

async function post(html, changes) {
	const form = Object.assign(fields(html), { Button1: 'Submit' }, changes);
	const res = await fetch(url, { method: 'POST', body: new URLSearchParams(form) });
	assert.strictEqual(res.status, 200);
	return res.text();
}

function listBox(html, id) {
	return new RegExp('<select[^>]*id="' + id + '"[^>]*>([\\s\\S]*?)</select>').exec(html)[1];
}

test('a changed date is logged, an unchanged one is not, bad text is answered', async () => {
	const first = await (await fetch(url)).text();
	assert.strictEqual(first.split("src='sohocalendar/sohocalendar.js'").length, 2);
	assert.match(first, /<link href='sohocalendar\/sohocalendar.css'/);
	assert.match(first, /value="\d\d\.\d\d\.\d{4} \d\d:\d\d" name="SohoCalendar2"/);

	const second = await post(first, { SohoCalendar1: '12/25/2026' });
	assert.match(listBox(second, 'ListBox1'), />SelectionChanged\. New date is: 12\/25\/2026</);
	assert.match(second, /value="12\/25\/2026" name="SohoCalendar1"/);
	assert.doesNotMatch(listBox(second, 'ListBox2'), /option/);

	const third = await post(second, { SohoCalendar1: 'not a date' });
	assert.match(third, /value="\d\d\/\d\d\/\d{4}" name="SohoCalendar1"/);
	assert.doesNotMatch(listBox(third, 'ListBox2'), /option/);
});
