// The page functions the client's components call through IJSRuntime.
(function () {
    'use strict';

    function base64ToBlob(base64, contentType) {
        var text = String(base64 || '');
        var comma = text.indexOf(',');
        if (text.indexOf('data:') === 0 && comma > 0) {
            text = text.substring(comma + 1);
        }
        text = text.replace(/^"|"$/g, '').replace(/\s/g, '');
        var bytes = atob(text);
        var buffer = new Uint8Array(bytes.length);
        for (var i = 0; i < bytes.length; i++) {
            buffer[i] = bytes.charCodeAt(i);
        }
        return new Blob([buffer], { type: contentType || 'application/octet-stream' });
    }

    function download(blob, fileName) {
        var url = URL.createObjectURL(blob);
        var link = document.createElement('a');
        link.href = url;
        link.download = fileName || 'download';
        link.style.display = 'none';
        document.body.appendChild(link);
        link.click();
        link.remove();
        setTimeout(function () { URL.revokeObjectURL(url); }, 10000);
    }

    // Name, Base64 data, content type and extension: the extension is added when the name lacks it.
    window.saveAs = function (fileName, base64, contentType, extension) {
        var name = String(fileName || 'download').replace(/[\\/:*?"<>|]/g, '-');
        if (extension && !name.toLowerCase().endsWith('.' + String(extension).toLowerCase())) {
            name += '.' + extension;
        }
        download(base64ToBlob(base64, contentType), name);
    };

    window.saveAsFile = function (fileName, base64) {
        download(base64ToBlob(base64, 'application/octet-stream'), fileName);
    };

    // Saves plain text as a file.
    window.downloadFile = function (fileName, content) {
        download(new Blob([content == null ? '' : String(content)], { type: 'text/plain;charset=utf-8' }), fileName);
    };

    window.openPdfViewerUsingBlob = function (base64) {
        var url = URL.createObjectURL(base64ToBlob(base64, 'application/pdf'));
        var opened = window.open(url, '_blank');
        if (!opened) {
            download(base64ToBlob(base64, 'application/pdf'), 'document.pdf');
        }
    };

    window.copyToClipboard = function (text) {
        text = text == null ? '' : String(text);
        if (navigator.clipboard && window.isSecureContext) {
            return navigator.clipboard.writeText(text);
        }
        var area = document.createElement('textarea');
        area.value = text;
        area.setAttribute('readonly', '');
        area.style.position = 'fixed';
        area.style.opacity = '0';
        document.body.appendChild(area);
        area.select();
        document.execCommand('copy');
        area.remove();
    };

    // The element with that id, or the input inside it when the id names a wrapper.
    function focusable(id) {
        var element = document.getElementById(id);
        if (!element) {
            return null;
        }
        if (!/^(INPUT|TEXTAREA|SELECT|BUTTON|A)$/.test(element.tagName)) {
            element = element.querySelector('input, textarea, select, [tabindex]') || element;
        }
        return element;
    }

    // Focuses the text box and selects its text, so typing replaces it.
    window.onTextFocus = function (id) {
        var element = focusable(id);
        if (!element) {
            return;
        }
        element.focus();
        if (typeof element.select === 'function') {
            element.select();
        }
        if (typeof element.scrollIntoView === 'function') {
            element.scrollIntoView({ block: 'nearest', inline: 'nearest' });
        }
    };

    window.SetFocusOn = function (id) {
        var element = focusable(id);
        if (element) {
            element.focus();
        }
    };

    window.getWindowDimensions = function () {
        return { width: window.innerWidth, height: window.innerHeight };
    };

    // While enabled, leaving or reloading the page asks for confirmation.
    function beforeUnload(event) {
        event.preventDefault();
        event.returnValue = '';
        return '';
    }
    window.enableNavigationPrompt = function () {
        window.addEventListener('beforeunload', beforeUnload);
    };
    window.disableNavigationPrompt = function () {
        window.removeEventListener('beforeunload', beforeUnload);
    };

    // Shows the time and the date in the two elements, every second, until they leave the page.
    var clocks = {};
    window.updateClock = function (timeId, dateId) {
        var key = timeId + '|' + dateId;
        if (clocks[key]) {
            clearInterval(clocks[key]);
        }
        function tick() {
            var time = document.getElementById(timeId);
            var date = document.getElementById(dateId);
            if (!time && !date) {
                clearInterval(clocks[key]);
                delete clocks[key];
                return;
            }
            var now = new Date();
            var locale = document.documentElement.lang || undefined;
            if (time) {
                time.textContent = now.toLocaleTimeString(locale, { hour: '2-digit', minute: '2-digit', second: '2-digit' });
            }
            if (date) {
                date.textContent = now.toLocaleDateString(locale, { weekday: 'long', year: 'numeric', month: 'long', day: 'numeric' });
            }
        }
        tick();
        clocks[key] = setInterval(tick, 1000);
    };

    // Drops the row keys a grid keeps in the page, so rows are matched afresh after a reset.
    window.removeDataUidAttribute = function () {
        document.querySelectorAll('[data-uid]').forEach(function (element) {
            element.removeAttribute('data-uid');
        });
    };

    // The chosen culture: kept in localStorage and in the culture cookie a server reads.
    window.cultureInfo = {
        get: function () {
            var stored = localStorage.getItem('BlazorCulture');
            if (stored) {
                return stored;
            }
            var match = document.cookie.match(/(?:^|;\s*)\.AspNetCore\.Culture=([^;]*)/);
            if (match) {
                var value = decodeURIComponent(match[1]).match(/c=([^|]*)/);
                return value ? value[1] : null;
            }
            return null;
        },
        set: function (name) {
            localStorage.setItem('BlazorCulture', name);
            document.cookie = '.AspNetCore.Culture=' + encodeURIComponent('c=' + name + '|uic=' + name) + ';path=/;max-age=31536000';
        }
    };

    window.browserInterop = {
        getBrowserName: function () {
            var agent = navigator.userAgent;
            var known = [[/Edg\//, 'Edge'], [/OPR\/|Opera/, 'Opera'], [/SamsungBrowser/, 'Samsung Internet'], [/Firefox\//, 'Firefox'],
                [/Chrome\/|CriOS/, 'Chrome'], [/Safari\//, 'Safari'], [/MSIE |Trident\//, 'Internet Explorer']];
            for (var i = 0; i < known.length; i++) {
                if (known[i][0].test(agent)) {
                    return known[i][1];
                }
            }
            return 'Unknown';
        },
        getOSName: function () {
            var agent = navigator.userAgent;
            var known = [[/Windows/, 'Windows'], [/Android/, 'Android'], [/iPhone|iPad|iPod/, 'iOS'], [/Mac OS X|Macintosh/, 'macOS'],
                [/CrOS/, 'Chrome OS'], [/Linux/, 'Linux']];
            for (var i = 0; i < known.length; i++) {
                if (known[i][0].test(agent)) {
                    return known[i][1];
                }
            }
            return 'Unknown';
        }
    };

    // Settings kept as JSON objects in localStorage: getSettingsVariableValue(settingsKey, name)
    // reads one value of a settings object, getSettingsVariableValue(key) a value stored alone.
    window.LocalStorageManager = {
        getSettingsVariableValue: function (settingsKey, variableName) {
            var raw = localStorage.getItem(settingsKey);
            var value;
            try {
                value = raw == null ? null : JSON.parse(raw);
            } catch (e) {
                value = raw;
            }
            if (variableName === undefined || variableName === null) {
                if (value === null || value === '') {
                    return 0;
                }
                return isNaN(Number(value)) ? value : Number(value);
            }
            if (value === null || typeof value !== 'object') {
                return null;
            }
            var key = Object.keys(value).find(function (k) { return k.toLowerCase() === String(variableName).toLowerCase(); });
            return key === undefined || value[key] === null ? null : String(value[key]);
        },
        setSettingsVariableValue: function (settingsKey, value) {
            localStorage.setItem(settingsKey, typeof value === 'string' ? value : JSON.stringify(value));
            return settingsKey;
        }
    };

    // Short messages in the page corner: type (info, success, warning, error), text, title,
    // sticky (stays until clicked) and style ("growl" stacks them at the top).
    window.C = window.C || {};
    window.C.toast = function (type, message, title, sticky, style) {
        var colors = { info: '#2f6fb1', success: '#2e7d32', warning: '#b26a00', error: '#c62828', danger: '#c62828' };
        var host = document.getElementById('c-toasts');
        if (!host) {
            host = document.createElement('div');
            host.id = 'c-toasts';
            host.style.cssText = 'position:fixed;z-index:10000;display:flex;flex-direction:column;gap:8px;max-width:360px;' +
                (style === 'growl' ? 'top:16px;' : 'bottom:16px;') + (document.dir === 'rtl' ? 'left:16px;' : 'right:16px;');
            document.body.appendChild(host);
        }
        var toast = document.createElement('div');
        toast.setAttribute('role', 'status');
        toast.className = 'c-toast c-toast-' + (type || 'info');
        toast.style.cssText = 'color:#fff;padding:10px 14px;border-radius:6px;box-shadow:0 2px 8px rgba(0,0,0,.25);cursor:pointer;background:' + (colors[type] || colors.info);
        if (title) {
            var heading = document.createElement('strong');
            heading.textContent = title;
            heading.style.display = 'block';
            toast.appendChild(heading);
        }
        var text = document.createElement('div');
        text.textContent = message == null ? '' : String(message);
        toast.appendChild(text);
        toast.addEventListener('click', function () { toast.remove(); });
        host.appendChild(toast);
        if (!sticky) {
            setTimeout(function () { toast.remove(); }, 5000);
        }
    };

    // Lets the user drag a rectangle over the image with that id (or the image inside that
    // element); the chosen part is kept as a PNG data URL in the image's data-cropped attribute.
    window.openCropper = function (id) {
        var element = document.getElementById(id);
        var image = element && (element.tagName === 'IMG' ? element : element.querySelector('img'));
        if (!image) {
            return;
        }
        var frame = image.parentElement;
        if (!frame.classList.contains('cropper-frame')) {
            frame = document.createElement('div');
            frame.className = 'cropper-frame';
            frame.style.cssText = 'position:relative;display:inline-block;cursor:crosshair;user-select:none;';
            image.parentElement.insertBefore(frame, image);
            frame.appendChild(image);
        }
        var box = frame.querySelector('.cropper-box');
        if (!box) {
            box = document.createElement('div');
            box.className = 'cropper-box';
            box.style.cssText = 'position:absolute;border:2px dashed #f07124;background:rgba(240,113,36,.15);pointer-events:none;display:none;';
            frame.appendChild(box);
        }
        var start = null;
        function point(event) {
            var rect = image.getBoundingClientRect();
            return { x: Math.max(0, Math.min(rect.width, event.clientX - rect.left)), y: Math.max(0, Math.min(rect.height, event.clientY - rect.top)) };
        }
        frame.onpointerdown = function (event) {
            start = point(event);
            box.style.display = 'block';
            box.style.left = start.x + 'px';
            box.style.top = start.y + 'px';
            box.style.width = box.style.height = '0px';
            frame.setPointerCapture(event.pointerId);
        };
        frame.onpointermove = function (event) {
            if (!start) {
                return;
            }
            var p = point(event);
            box.style.left = Math.min(start.x, p.x) + 'px';
            box.style.top = Math.min(start.y, p.y) + 'px';
            box.style.width = Math.abs(p.x - start.x) + 'px';
            box.style.height = Math.abs(p.y - start.y) + 'px';
        };
        frame.onpointerup = function () {
            if (!start) {
                return;
            }
            start = null;
            var scaleX = image.naturalWidth / image.clientWidth;
            var scaleY = image.naturalHeight / image.clientHeight;
            var width = box.offsetWidth * scaleX, height = box.offsetHeight * scaleY;
            if (width < 2 || height < 2) {
                return;
            }
            var canvas = document.createElement('canvas');
            canvas.width = Math.round(width);
            canvas.height = Math.round(height);
            canvas.getContext('2d').drawImage(image, box.offsetLeft * scaleX, box.offsetTop * scaleY, width, height, 0, 0, width, height);
            try {
                image.setAttribute('data-cropped', canvas.toDataURL('image/png'));
            } catch (e) {
                image.removeAttribute('data-cropped');
            }
        };
    };
})();
