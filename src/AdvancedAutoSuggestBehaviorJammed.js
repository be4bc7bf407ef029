/// <reference name="MicrosoftAjax.js"/>

Type.registerNamespace('BriroRen.AdvancedAutoSuggest');

BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior = function(element) {
    /// <summary>
    /// Asks the web service at ServiceUrl for suggestions as the user types in the element, and
    /// shows them in a table under it; a click on a suggestion puts it into the element.
    /// </summary>
    BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior.initializeBase(this, [element]);

    this._serviceUrl = null;
    this._additionalFields = null;
    this._suggestionsDivId = null;
    this._delay = 100;
    this._loadingText = null;
    this._updateField = null;
    this._tableCss = 'suggestionsTable';
    this._tableTrCss = 'suggestionsTr';
    this._tableTdCss = 'suggestionsTd';
    this._titleTrCss = 'titleTr';
    this._titleTdCss = 'titleTd';
    this._commentsTrCss = 'commentsTr';
    this._commentsTdCss = 'commentsTd';
    this._hilightedTrCss = 'suggestionsHilightedTr';
    this._loadingDivCss = 'suggestionsLoadingDiv';
    this._suggestOnEmptyField = false;
    this._template = null;
    this._headerTemplate = '#{Contents}';
    this._footerTemplate = '#{Contents}';

    this._div = null;
    this._timer = null;
    this._request = null;
    this._keyDownHandler = null;
    this._blurHandler = null;
}

BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior.prototype = {
    initialize: function() {
        BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        element.setAttribute('autocomplete', 'off');
        this._div = document.createElement('div');
        this._div.id = element.id + '_AdvancedAutoSuggest';
        this._div.style.position = 'absolute';
        this._div.style.display = 'none';
        document.body.appendChild(this._div);
        this._keyDownHandler = Function.createDelegate(this, this._onKeyDown);
        this._blurHandler = Function.createDelegate(this, this._onBlur);
        $addHandler(element, 'keydown', this._keyDownHandler);
        $addHandler(element, 'blur', this._blurHandler);
        $addHandlers(this._div, { mouseover: this._onMouseOver, mouseout: this._onMouseOut, click: this._onClick, mousedown: this._onMouseDown }, this);
    },

    dispose: function() {
        this._cancelTimer();
        this._request = null;
        if (this._div) {
            $clearHandlers(this._div);
            this._div.parentNode.removeChild(this._div);
            this._div = null;
            $removeHandler(this.get_element(), 'keydown', this._keyDownHandler);
            $removeHandler(this.get_element(), 'blur', this._blurHandler);
        }
        BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior.callBaseMethod(this, 'dispose');
    },

    _onKeyDown: function(e) {
        this._cancelTimer();
        this._timer = window.setTimeout(Function.createDelegate(this, this._suggest), parseInt(this._delay, 10));
    },

    _onBlur: function(e) {
        this._cancelTimer();
        this._hide();
    },

    _onMouseDown: function(e) {
        // Keeps the focus in the element, so that a click on a suggestion does not blur it first.
        e.preventDefault();
    },

    _onMouseOver: function(e) {
        var row = this._rowOf(e.target);
        if (row && row !== this._rowOf(e.rawEvent.relatedTarget)) {
            Sys.UI.DomElement.addCssClass(row, this._hilightedTrCss);
            this._raiseEvent('itemOver', new BriroRen.AdvancedAutoSuggest.ItemEventArgs(row._suggestionItem));
        }
    },

    _onMouseOut: function(e) {
        var row = this._rowOf(e.target);
        if (row && row !== this._rowOf(e.rawEvent.relatedTarget)) {
            Sys.UI.DomElement.removeCssClass(row, this._hilightedTrCss);
            this._raiseEvent('itemOut', new BriroRen.AdvancedAutoSuggest.ItemEventArgs(row._suggestionItem));
        }
    },

    _onClick: function(e) {
        var row = this._rowOf(e.target);
        if (row) {
            var item = row._suggestionItem;
            this.get_element().value = item.TitleValue;
            if (this._updateField) {
                $get(this._updateField).value = item.Id;
            }
            this._raiseEvent('itemSelected', new BriroRen.AdvancedAutoSuggest.ItemEventArgs(item));
            this._hide();
        }
    },

    _rowOf: function(node) {
        for (; node && node !== this._div; node = node.parentNode) {
            if (node._suggestionItem) {
                return node;
            }
        }
        return null;
    },

    _cancelTimer: function() {
        if (this._timer) {
            window.clearTimeout(this._timer);
            this._timer = null;
        }
    },

    _suggest: function() {
        this._timer = null;
        var value = this.get_element().value;
        if (!value && !this._suggestOnEmptyField) {
            this._hide();
            return;
        }
        var args = new Sys.CancelEventArgs();
        this._raiseEvent('populating', args);
        if (args.get_cancel()) {
            return;
        }
        if (this._loadingText) {
            this._div.innerHTML = '<div class="' + this._loadingDivCss + '">' + this._loadingText + '</div>';
            this._place();
        }
        var request = new Sys.Net.WebRequest();
        request.set_url(this._serviceUrl);
        request.set_httpVerb('POST');
        request.get_headers()['Content-Type'] = 'application/json; charset=utf-8';
        request.set_body(Sys.Serialization.JavaScriptSerializer.serialize({ tryValue: value, additionalParams: this._additionalParams() }));
        request.add_completed(Function.createDelegate(this, this._onCompleted));
        this._request = request;
        request.invoke();
    },

    _additionalParams: function() {
        // AdditionalFields holds "ID=ClientID" pairs; the service gets "ID|value" for each.
        var params = [];
        var fields = this._additionalFields ? this._additionalFields.split(',') : [];
        for (var i = 0; i < fields.length; i++) {
            var field = fields[i].split('=');
            params.push(field[0] + '|' + $get(field[1]).value);
        }
        return params;
    },

    _onCompleted: function(executor) {
        if (executor.get_webRequest() !== this._request) {
            return;
        }
        this._request = null;
        if (!executor.get_responseAvailable() || executor.get_statusCode() !== 200) {
            this._hide();
            return;
        }
        var answer = executor.get_object();
        var result = (answer && typeof answer.d !== 'undefined') ? answer.d : answer;
        if (typeof result === 'string') {
            result = Sys.Serialization.JavaScriptSerializer.deserialize(result);
        }
        this._raiseEvent('populated', new BriroRen.AdvancedAutoSuggest.PopulatedEventArgs(result));
        if (!result.Items || !result.Items.length) {
            this._hide();
            return;
        }
        this._render(result);
        var args = new Sys.CancelEventArgs();
        this._raiseEvent('showing', args);
        if (args.get_cancel()) {
            this._div.style.display = 'none';
            return;
        }
        this._place();
        this._raiseEvent('shown', Sys.EventArgs.Empty);
    },

    _render: function(result) {
        var table = document.createElement('table');
        table.className = this._tableCss;
        var header = this._evaluate(this._headerTemplate, result.Header);
        if (header) {
            this._addRow(table, header);
        }
        for (var i = 0; i < result.Items.length; i++) {
            var item = result.Items[i];
            var row = this._addRow(table, this._template ? this._evaluate(this._template, item) :
                '<table><tr class="' + this._titleTrCss + '"><td class="' + this._titleTdCss + '">' + item.Title + '</td></tr>' +
                '<tr class="' + this._commentsTrCss + '"><td class="' + this._commentsTdCss + '">' + item.Description + '</td></tr></table>');
            row.className = this._tableTrCss;
            row.cells[0].className = this._tableTdCss;
            row._suggestionItem = item;
        }
        var footer = this._evaluate(this._footerTemplate, result.Footer);
        if (footer) {
            this._addRow(table, footer);
        }
        this._div.innerHTML = '';
        this._div.appendChild(table);
    },

    _addRow: function(table, html) {
        var row = table.insertRow(-1);
        row.insertCell(-1).innerHTML = html;
        return row;
    },

    _evaluate: function(template, object) {
        // Fills a "#{Name}" template from the object's fields, as Prototype's Template does.
        return template.replace(/#\{(\w*)\}/g, function(match, name) {
            var value = object[name];
            return (value === null || typeof value === 'undefined') ? '' : String(value);
        });
    },

    _place: function() {
        var element = this.get_element();
        var location = Sys.UI.DomElement.getLocation(element);
        this._div.style.display = '';
        Sys.UI.DomElement.setLocation(this._div, location.x, location.y + element.offsetHeight);
    },

    _hide: function() {
        this._request = null;
        if (this._div.style.display === 'none') {
            return;
        }
        var args = new Sys.CancelEventArgs();
        this._raiseEvent('hiding', args);
        if (args.get_cancel()) {
            return;
        }
        this._div.style.display = 'none';
        this._raiseEvent('hidden', Sys.EventArgs.Empty);
    },

    _raiseEvent: function(name, args) {
        var handler = this.get_events().getHandler(name);
        if (handler) {
            handler(this, args);
        }
    },

    get_ServiceUrl: function() { return this._serviceUrl; },
    set_ServiceUrl: function(value) { this._serviceUrl = value; },
    get_AdditionalFields: function() { return this._additionalFields; },
    set_AdditionalFields: function(value) { this._additionalFields = value; },
    get_SuggestionsDivId: function() { return this._suggestionsDivId; },
    set_SuggestionsDivId: function(value) { this._suggestionsDivId = value; },
    get_Delay: function() { return this._delay; },
    set_Delay: function(value) { this._delay = value; },
    get_LoadingText: function() { return this._loadingText; },
    set_LoadingText: function(value) { this._loadingText = value; },
    get_UpdateField: function() { return this._updateField; },
    set_UpdateField: function(value) { this._updateField = value; },
    get_TableCss: function() { return this._tableCss; },
    set_TableCss: function(value) { this._tableCss = value; },
    get_TableTrCss: function() { return this._tableTrCss; },
    set_TableTrCss: function(value) { this._tableTrCss = value; },
    get_TableTdCss: function() { return this._tableTdCss; },
    set_TableTdCss: function(value) { this._tableTdCss = value; },
    get_TitleTrCss: function() { return this._titleTrCss; },
    set_TitleTrCss: function(value) { this._titleTrCss = value; },
    get_TitleTdCss: function() { return this._titleTdCss; },
    set_TitleTdCss: function(value) { this._titleTdCss = value; },
    get_CommentsTrCss: function() { return this._commentsTrCss; },
    set_CommentsTrCss: function(value) { this._commentsTrCss = value; },
    get_CommentsTdCss: function() { return this._commentsTdCss; },
    set_CommentsTdCss: function(value) { this._commentsTdCss = value; },
    get_HilightedTrCss: function() { return this._hilightedTrCss; },
    set_HilightedTrCss: function(value) { this._hilightedTrCss = value; },
    get_LoadingDivCss: function() { return this._loadingDivCss; },
    set_LoadingDivCss: function(value) { this._loadingDivCss = value; },
    get_SuggestOnEmptyField: function() { return this._suggestOnEmptyField; },
    set_SuggestOnEmptyField: function(value) { this._suggestOnEmptyField = value; },
    get_Template: function() { return this._template; },
    set_Template: function(value) { this._template = value; },
    get_HeaderTemplate: function() { return this._headerTemplate; },
    set_HeaderTemplate: function(value) { this._headerTemplate = value; },
    get_FooterTemplate: function() { return this._footerTemplate; },
    set_FooterTemplate: function(value) { this._footerTemplate = value; },

    add_itemOver: function(handler) { this.get_events().addHandler('itemOver', handler); },
    remove_itemOver: function(handler) { this.get_events().removeHandler('itemOver', handler); },
    add_itemOut: function(handler) { this.get_events().addHandler('itemOut', handler); },
    remove_itemOut: function(handler) { this.get_events().removeHandler('itemOut', handler); },
    add_itemSelected: function(handler) { this.get_events().addHandler('itemSelected', handler); },
    remove_itemSelected: function(handler) { this.get_events().removeHandler('itemSelected', handler); },
    add_populating: function(handler) { this.get_events().addHandler('populating', handler); },
    remove_populating: function(handler) { this.get_events().removeHandler('populating', handler); },
    add_populated: function(handler) { this.get_events().addHandler('populated', handler); },
    remove_populated: function(handler) { this.get_events().removeHandler('populated', handler); },
    add_showing: function(handler) { this.get_events().addHandler('showing', handler); },
    remove_showing: function(handler) { this.get_events().removeHandler('showing', handler); },
    add_shown: function(handler) { this.get_events().addHandler('shown', handler); },
    remove_shown: function(handler) { this.get_events().removeHandler('shown', handler); },
    add_hiding: function(handler) { this.get_events().addHandler('hiding', handler); },
    remove_hiding: function(handler) { this.get_events().removeHandler('hiding', handler); },
    add_hidden: function(handler) { this.get_events().addHandler('hidden', handler); },
    remove_hidden: function(handler) { this.get_events().removeHandler('hidden', handler); }
}

BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior.registerClass('BriroRen.AdvancedAutoSuggest.AdvancedAutoSuggestBehavior', Sys.UI.Behavior);

BriroRen.AdvancedAutoSuggest.ItemEventArgs = function(item) {
    /// <summary>The suggestion that itemOver, itemOut and itemSelected are about.</summary>
    BriroRen.AdvancedAutoSuggest.ItemEventArgs.initializeBase(this);
    this._item = item;
}

BriroRen.AdvancedAutoSuggest.ItemEventArgs.prototype = {
    get_item: function() { return this._item; }
}

BriroRen.AdvancedAutoSuggest.ItemEventArgs.registerClass('BriroRen.AdvancedAutoSuggest.ItemEventArgs', Sys.EventArgs);

BriroRen.AdvancedAutoSuggest.PopulatedEventArgs = function(result) {
    /// <summary>The service's answer that populated gives.</summary>
    BriroRen.AdvancedAutoSuggest.PopulatedEventArgs.initializeBase(this);
    this._result = result;
}

BriroRen.AdvancedAutoSuggest.PopulatedEventArgs.prototype = {
    get_result: function() { return this._result; }
}

BriroRen.AdvancedAutoSuggest.PopulatedEventArgs.registerClass('BriroRen.AdvancedAutoSuggest.PopulatedEventArgs', Sys.EventArgs);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
