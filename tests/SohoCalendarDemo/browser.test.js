// Picking dates in the served demo's three calendars in headless chromium; DEMO_URL points at DemoPage.aspx.
const { test, before, after, beforeEach } = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');

const url = process.env.DEMO_URL || 'http://127.0.0.1:8089/DemoPage.aspx';
let browser, page, errors;

before(async () => {
	browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu',
		'--disable-background-networking', '--disable-component-update', '--disable-sync', '--no-first-run'] });
});
after(() => browser.close());
beforeEach(async () => {
	errors = [];
	page = await browser.newPage();
	page.on('pageerror', (e) => errors.push(e.message));
	await page.goto(url);
});

test('popup: a picked day fills the box, closes the window, and is logged on submit', async () => {
	const [month, , year] = (await page.inputValue('#SohoCalendar1')).split('/');
	const [popup] = await Promise.all([page.waitForEvent('popup'), page.click('#SohoCalendar1 + input')]);
	assert.deepStrictEqual(await popup.evaluate(() => [innerWidth, innerHeight]), [300, 170]);
	await Promise.all([popup.waitForEvent('close'), popup.click('td[day="15"]')]);
	assert.strictEqual(await page.inputValue('#SohoCalendar1'), month + '/15/' + year);
	await Promise.all([page.waitForNavigation(), page.click('#Button1')]);
	assert.match(await page.textContent('#ListBox1'), new RegExp('SelectionChanged. New date is: ' + month + '/15/' + year));
	assert.deepStrictEqual(errors, []);
});

test('inline: month and year lists, time fields and a day fill the box in its format', async () => {
	const calendar = '#SohoCalendar2_cal ';
	assert.strictEqual(await page.textContent(calendar + 'tr:nth-child(2) td'), 'Mo');
	await page.selectOption(calendar + 'select >> nth=0', '1');
	await page.selectOption(calendar + 'select >> nth=1', '2039');
	await page.fill(calendar + 'input >> nth=0', '14');
	await page.fill(calendar + 'input >> nth=1', '5');
	await page.click(calendar + 'td[day="28"]');
	assert.strictEqual(await page.inputValue('#SohoCalendar2'), '28.02.2039 14:05');
	assert.deepStrictEqual(errors, []);
});

test('iframe: the next month button and a day fill the box and hide the frame', async () => {
	const [month, , year] = (await page.inputValue('#SohoCalendar3')).split('/').map(Number);
	await page.click('#SohoCalendar3 + input');
	assert.strictEqual(await page.$eval('#SohoCalendar3_frame', (f) => f.style.visibility), 'visible');
	const frame = page.frameLocator('#SohoCalendar3_frame');
	assert.strictEqual(await frame.locator('table').evaluate((t) => t.style.opacity), '0.9');
	await frame.locator('img[step="1"]').click();
	await frame.locator('td[day="1"]').click();
	const next = new Date(year, month, 1);
	assert.strictEqual(await page.inputValue('#SohoCalendar3'),
		String(next.getMonth() + 1).padStart(2, '0') + '/01/' + next.getFullYear());
	assert.strictEqual(await page.$eval('#SohoCalendar3_frame', (f) => f.style.visibility), 'hidden');
	assert.deepStrictEqual(errors, []);
});
