// Types into the example site's City box in Debian's chromium and checks the suggestions that
// the extender, its behavior script and the example's service give together.
import { test, before, after } from 'node:test';
import assert from 'node:assert/strict';
import { chromium } from 'playwright-core';

const site = `http://127.0.0.1:${process.env.PORT || 8080}/Default.aspx`;
let browser, page;

before(async () => {
    browser = await chromium.launch({
        executablePath: '/usr/bin/chromium',
        args: ['--headless', '--no-sandbox', '--disable-gpu', '--disable-quic', '--no-first-run',
            '--disable-background-networking', '--disable-component-update', '--disable-sync']
    });
    page = await browser.newPage();
    await page.goto(site);
});

after(() => browser.close());

const box = () => page.locator('.suggestionsTable');

test('typing shows the header, the highlighted titles, their descriptions and the footer', async () => {
    await page.locator('#City').pressSequentially('ne');
    await box().waitFor();
    const rows = box().locator('tr.suggestionsTr');
    assert.deepEqual(await rows.locator('.titleTd').allInnerTexts(), ['New York', 'Newark', 'Newcastle', 'New Delhi']);
    assert.equal(await rows.first().locator('.titleTd .hilighted').innerText(), 'Ne');
    assert.deepEqual(await rows.locator('.commentsTd').allInnerTexts(), ['USA', 'USA', 'UK', 'India']);
    assert.match(await box().innerText(), /^Cities for ne[\s\S]*4 found$/);
});

test('the Country field narrows the list through AdditionalFields', async () => {
    await page.locator('#Country').fill('UK');
    await page.locator('#City').focus();
    await page.locator('#City').press('End');
    await box().locator('text=1 found').waitFor();
    assert.deepEqual(await box().locator('.titleTd').allInnerTexts(), ['Newcastle']);
});

test('a hovered row is hilighted and a click fills City and CityId and hides the box', async () => {
    const row = box().locator('tr.suggestionsTr').first();
    await row.hover();
    assert.match(await row.getAttribute('class'), /suggestionsHilightedTr/);
    await row.click();
    assert.equal(await page.locator('#City').inputValue(), 'Newcastle');
    assert.equal(await page.locator('#CityId').inputValue(), '4');
    assert.equal(await page.locator('#picked').innerText(), 'Picked city Id: 4');
    assert.equal(await box().isVisible(), false);
});

test('emptying City hides the box', async () => {
    await page.locator('#City').press('Backspace');
    await box().waitFor();
    await page.locator('#City').fill('');
    await page.locator('#City').press('Backspace');
    await box().waitFor({ state: 'hidden' });
});
