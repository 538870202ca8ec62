// Stand-in for the report viewer and designer scripts the report pages call (BoldReports.RenderViewer, BoldReports.RenderDesigner): plain tables over the server's report routes.
(function () {
    'use strict';

    function table(records) {
        var list = Array.isArray(records) ? records : (records && (records.items || records.Items || records.result || records.list)) || [];
        var element = document.createElement('table');
        element.className = 'table table-sm table-striped';
        if (list.length === 0) {
            element.innerHTML = '<tbody><tr><td>No records.</td></tr></tbody>';
            return element;
        }
        var columns = Object.keys(list[0]);
        var head = element.createTHead().insertRow();
        columns.forEach(function (c) { var th = document.createElement('th'); th.textContent = c; head.appendChild(th); });
        var body = element.createTBody();
        list.forEach(function (record) {
            var row = body.insertRow();
            columns.forEach(function (c) {
                var value = record[c];
                row.insertCell().textContent = value !== null && typeof value === 'object' ? JSON.stringify(value) : (value == null ? '' : String(value));
            });
        });
        return element;
    }

    function show(target, title, content) {
        target.innerHTML = '';
        var heading = document.createElement('h4');
        heading.textContent = title;
        target.appendChild(heading);
        target.appendChild(content);
    }

    function load(url, target, title) {
        return fetch(url, { headers: { token: localStorage.getItem('token') ? JSON.parse(localStorage.getItem('token')) : '' } })
            .then(function (response) { return response.ok ? response.json() : []; })
            .then(function (data) { show(target, title, table(data)); })
            .catch(function (error) { show(target, title, document.createTextNode(String(error))); });
    }

    window.BoldReports = {
        // Shows the rows the server keeps for that report.
        RenderViewer: function (reportPath, elementId) {
            var target = document.getElementById(elementId);
            if (target) {
                return load('api/ReportViewer?reportPath=' + encodeURIComponent(reportPath || ''), target, reportPath || 'Report');
            }
        },
        // Lists the reports of the designer's service, and adds one by name.
        RenderDesigner: function (elementId, options) {
            var target = document.getElementById(elementId);
            if (!target) {
                return;
            }
            var url = (options && (options.serviceURL || options.ServiceURL)) || 'api/ReportDesigner';
            var form = document.createElement('form');
            form.innerHTML = '<input name="reportName" placeholder="Report name" required> <button type="submit">Add report</button>';
            var list = document.createElement('div');
            form.addEventListener('submit', function (event) {
                event.preventDefault();
                fetch(url, { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify({ reportName: form.reportName.value }) })
                    .then(function () { form.reset(); return load(url, list, 'Reports'); });
            });
            target.innerHTML = '';
            target.appendChild(form);
            target.appendChild(list);
            return load(url, list, 'Reports');
        }
    };
})();
