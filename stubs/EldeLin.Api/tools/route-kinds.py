# Stand-in helper: lists, for each api/ route the client calls, the kind of answer it reads (list, paged, object, bool, ...) and the
# store list that holds its records into seed/_routes.json, and the words the screens look up in their screen dictionaries into
# seed/ScreenWord.json. Run from the repository root after the library's services change: python3 stubs/EldeLin.Api/tools/route-kinds.py
#
# _routes.json maps "R|W|D Resource/Action/*" (read, write, delete; "*" a value in the path) to "kind|value names|store":
# - kind: list, paged (PagedList {list, metaData}), confirm (ConfirmationObject of the record sent), object, bool, number, string, count (ListCount {count, ints}),
#   dict (text by text), iddict (id to name), idmap (id to record);
# - value names: the names of the values under each "*" (empty for a literal number);
# - store: the list the records live in, when it is not the first segment: "Resource/Word" for records of another type
#   kept under the resource (api/Service/Types), or another resource whose records have that type (api/Transfer/TodaysDrafts).
import json, os, re
from collections import Counter, defaultdict

HERE = os.path.dirname(os.path.abspath(__file__))
SOURCES = [os.path.join(HERE, '..', '..', '..', '001_EldeLinBlazorShared', 'src')]
OUT = os.path.join(HERE, '..', 'seed', '_routes.json')
WORDS = os.path.join(HERE, '..', 'seed', 'ScreenWord.json')

GENERIC = r'(?:<((?:[^<>()]|<(?:[^<>]|<[^<>]*>)*>)*)>)?'
CALL = re.compile(r'\.(Get|Update|Add|Delete|GetFromJsonAsync|PostAsJsonAsync|PutAsJsonAsync|GetAsync|PostAsync|PutAsync|DeleteAsync)\s*'
                  + GENERIC + r'\s*\(\s*(?:url\s*:\s*)?\$?@?"(/?api/[^"]*)"', re.S)
READS = {'Get', 'GetFromJsonAsync', 'GetAsync'}
DELETES = {'Delete', 'DeleteAsync'}
# Raw HttpClient calls name the answer's type where they read the body, a few lines further on,
# or in a reading wrapper around the call: Read<T>(await http.GetAsync(...)).
READ_BODY = re.compile(r'(?:ReadFromJsonAsync|DeserializeObject|Deserialize)\s*<((?:[^<>()]|<(?:[^<>]|<[^<>]*>)*>)*)>')
WRAPPER = re.compile(r'<((?:[^<>()]|<(?:[^<>]|<[^<>]*>)*>)*)>\s*\(\s*await\s+[\w.]+\s*$')
SIMPLE = {'bool', 'Boolean', 'int', 'long', 'double', 'decimal', 'short', 'byte', 'float', 'uint', 'string', 'String', 'object', 'T'}


def split_args(args):
    depth, parts, out = 0, [], ''
    for ch in args or '':
        depth += ch == '<'
        depth -= ch == '>'
        if ch == ',' and depth == 0:
            parts.append(out.strip().rstrip('?'))
            out = ''
            continue
        out += ch
    if out.strip():
        parts.append(out.strip().rstrip('?'))
    return parts


def bare(t):
    """The type's own name, without namespace and nullability."""
    return re.sub(r'^.*\.', '', (t or '').strip().rstrip('?')) if t else None


def kind(t):
    if not t or t == 'object':
        return None
    if re.match(r'(\w+\.)*PagedList\b', t):
        return 'paged'
    if re.match(r'(\w+\.)*ConfirmationObject\b', t):
        return 'confirm'
    if re.match(r'(System\.Collections\.Generic\.)?(IEnumerable|List|ICollection|IList|IReadOnlyList|ObservableCollection|HashSet)\b', t) or t.endswith('[]'):
        return 'list'
    if re.match(r'I?Dictionary\b', t):
        key, value = (split_args(t[t.index('<') + 1:-1]) + ['', ''])[:2]
        if key in ('string', 'String'):
            return 'dict'
        return 'iddict' if value in ('string', 'String') else 'idmap'
    if t in ('bool', 'Boolean'):
        return 'bool'
    if t in ('int', 'long', 'double', 'decimal', 'short', 'byte', 'float', 'uint'):
        return 'number'
    if t in ('string', 'String'):
        return 'string'
    if bare(t) == 'ListCount':
        return 'count'
    return 'object'


def record_type(t):
    """The type of the records a reply carries: the element of a list or page, or the object itself."""
    if not t:
        return None
    m = re.match(r'^[\w.]*?(?:PagedList|IEnumerable|List|ICollection|IList|IReadOnlyList|ObservableCollection|HashSet)\s*<(.*)>$', t)
    if m:
        t = m.group(1)
    t = t[:-2] if t.endswith('[]') else t
    t = bare(t)
    return None if not t or t in SIMPLE or '<' in t or t in ('ListCount',) else t


def pattern(route):
    """Resource/Action/* and the names of the values under each "*" ("" for a literal number)."""
    path = route.split('?')[0].lstrip('/')[len('api/'):].strip('/')
    segs = [s for s in path.split('/') if s]
    names = [re.sub(r'^.*\.', '', s.strip('{}')) if s.startswith('{') and s.endswith('}') else '' for s in segs if '{' in s or s.isdigit()]
    return '/'.join('*' if ('{' in s or s.isdigit()) else s for s in segs), names


texts, paths = [], []
for src in SOURCES:
    for folder, _, files in os.walk(src):
        for name in sorted(files):
            if name.endswith(('.cs', '.razor')):
                texts.append(open(os.path.join(folder, name), encoding='utf-8', errors='ignore').read())
                paths.append(os.path.join(folder, name.split('.')[0]))

calls = []  # (prefix, path, kind, names, record type)
for text in texts:
    for match in CALL.finditer(text):
        method, args, route = match.groups()
        # A route that ends in "/" and goes on with a value ("api/Machines/GetMachineByName/" + Name)
        # takes that value as its last segment.
        more = re.match(r'\s*\+\s*([A-Za-z_][\w.]*)', text[match.end():]) if route.endswith('/') else None
        if more:
            route += '{' + more.group(1) + '}'
        types = split_args(args)
        if not types and method.endswith('Async'):
            before = WRAPPER.search(text[max(0, match.start() - 300):match.start()])
            later = READ_BODY.search(text, match.end(), match.end() + 800)
            types = [before.group(1)] if before else [later.group(1)] if later else []
        reply = types[0] if types else None
        body = types[1] if len(types) > 1 else reply if method in ('Add', 'Update') else None
        path, names = pattern(route)
        prefix = 'R ' if method in READS else 'D ' if method in DELETES else 'W '
        # What the route holds: for a write the record it sends, else the records it reads back.
        rtype = record_type(body) if prefix == 'W ' and record_type(body) else record_type(reply) if prefix != 'D ' else None
        calls.append((prefix, path, kind(reply), names, rtype, reply, body))

# A grid or combo that pages through a custom adaptor (CustomAdaptor / CustomAdapterV2 with its Url or URl)
# reads a page of its TValue records: in a .cs render tree OpenComponent<CustomAdapterV2<T>>(..) followed by
# AddAttribute(.., "URl", "api/..."), in a .razor file the tag with TValue="T" and URl="api/...".
ADAPTOR_CS = re.compile(r'CustomAdapt(?:or|erV2)<([\w.]+)>>\s*\(\s*\d+\s*\)(?:(?!CloseComponent).){0,600}?"(?:URl|Url)"\s*,\s*\$?"(/?api/[^"]*)"', re.S)
ADAPTOR_TAG = re.compile(r'<(?:[\w.]*\.)?CustomAdapt(?:or|erV2)\b([^>]*)>', re.S)
# A tag without its own type (<CustomAdaptor Url="api/Role/V2">) reads the TItem of the combo or grid around it.
OUTER_ITEM = re.compile(r'\bTItem\s*=\s*"\s*([\w.]+)\s*"[^<>]*>(?:(?!</Sf\w+>).)*$', re.S)
adaptor_calls = []  # (path, names, record type): added to the table after the services' routes, without changing theirs
# A route held in a member of the screen (URl="@BillsUrl", with BillsUrl => $"api/Shifts/Bills/{UserId}/..." in its code-behind).
member_routes = defaultdict(dict)
for path, text in zip(paths, texts):
    member_routes[path].update(re.findall(r'\b(\w+)\s*=>\s*\$?"(/?api/[^"]*)"', text))
for path, text in zip(paths, texts):
    found = list(ADAPTOR_CS.findall(text))
    for tag in ADAPTOR_TAG.finditer(text):
        attrs = tag.group(1)
        t = re.search(r'\bT(?:Value|Item|ItemType|Model|Entity|GridView)?\s*=\s*"([\w.]+)"', attrs) \
            or OUTER_ITEM.search(text, max(0, tag.start() - 800), tag.start())
        r = re.search(r'\bU[rR][lL]\s*=\s*"?@?\(?\$?"(/?api/[^"]*)"', attrs)
        member = re.search(r'\bU[rR][lL]\s*=\s*"@(\w+)"', attrs)
        if t and (r or member and member.group(1) in member_routes[path]):
            found.append((t.group(1), r.group(1) if r else member_routes[path][member.group(1)]))
    for t, route in found:
        if route.count('{') != route.count('}'):
            continue  # a route built by an expression with quotes in it; its words are not known
        path, names = pattern(route)
        adaptor_calls.append((path, names, record_type(t)))

# A route handed to a constructor (: this(http, "api/Disbursement/PurchaseCount"), or
# : base(http, "api/Disbursement/SaleCount") in a class made from it) is read where the class
# that takes it calls Get<T>(that parameter).
ROUTE_ARG = re.compile(r'\b(this|base)\s*\([^()]*"(/?api/[^"]*)"\s*\)')
VAR_CALL = re.compile(r'\.(Get|Update|Add|Delete)\s*' + GENERIC + r'\s*\(\s*([A-Za-z_]\w*)\s*[,)]')
classes = {name: text for text in texts for name in re.findall(r'\bclass\s+(\w+)', text)}
for text in texts:
    for chain, route in ROUTE_ARG.findall(text):
        parent = re.search(r'\bclass\s+\w+\s*:\s*(\w+)', text) if chain == 'base' else None
        target = classes.get(parent.group(1), '') if parent else text
        for method, args, var in VAR_CALL.findall(target):
            if re.search(r'\bstring\s+%s\b' % var, target):
                path, names = pattern(route)
                reply = (split_args(args) or [None])[0]
                calls.append(({'Get': 'R ', 'Delete': 'D '}.get(method, 'W '), path, kind(reply), names, record_type(reply), reply, None))

# The record types of each resource's own routes: api/X and api/X/{id}; for a resource without
# those, the routes named for what they do to its records (GetAll..., AddX, UpdateX/{id}, ...).
ACTION = re.compile(r'^(?i:Get|Add|Update|Delete|Remove|Search|Edit|Save|Create|Insert)(?=[A-Z0-9_]|$)|^(?:get|add|update|delete|remove|search|edit|save|create|insert)[a-z0-9]*$')
own = defaultdict(Counter)
for plain in (True, False):
    rest = set(own)
    for prefix, path, k, names, rtype, reply, body in calls:
        segs = path.split('/')
        if not rtype or not plain and segs[0] in rest:
            continue
        if plain and (len(segs) == 1 or (len(segs) == 2 and segs[1] == '*')) \
                or not plain and len(segs) > 1 and ACTION.match(segs[1]):
            own[segs[0]][rtype] += 1
owner = defaultdict(set)
for resource, types in own.items():
    for t in types:
        owner[t.lower()].add(resource)  # SupplierDTO and SupplierDto name the same records

# Under api/X/Word, records of a type that is not X's own live in their own list "X/Word", or in
# the one other resource that owns that type; the other routes under that word share the list. A
# word is such a list when a read under it returns those records, or a write sends one and gets it
# back; a word that says what is done (Approve, Batch, ChangePassword...) acts on X's records.
VERBS = ('Get|Add|Update|Delete|Remove|Search|Edit|Save|Creat|Insert|New|Set|Change|Switch|Post|UnPost|Approve|UnApprove|'
         'Activate|Deactivate|Disable|Enable|Upload|Make|Duplicate|Check|Generate|Calculate|Print|Validate|Void|Send|Receive|'
         'Pay|Accept|Deny|Reverse|Combine|Bundle|Split|Import|Export|Download|Is|Has|Can|Find|Filter|Load|List|Count|Batch')
VERB = re.compile(r'^(?i:%s)(?=[A-Z0-9_]|$)|^(?:%s)[a-z0-9]*$' % (VERBS, VERBS.lower()))
# The types that api/X/Word/{id} and api/X/Word carry; a deeper word with records of yet another
# type (api/Location/Locations/Types) is a list of its own.
word_types = defaultdict(set)
for prefix, path, k, names, rtype, reply, body in calls:
    segs = path.split('/')
    words = [s for s in segs[1:] if s != '*']
    if rtype and len(words) == 1:
        word_types[segs[0] + '/' + words[0]].add(rtype)
sub = {}
for prefix, path, k, names, rtype, reply, body in calls:
    segs = path.split('/')
    words = [s for s in segs[1:] if s != '*']
    if not rtype or not words or rtype in own[segs[0]] or VERB.match(words[0]):
        continue
    # A version word (api/Grn/v2) or the word Header, carrying records named for the resource (GrnHeader under
    # api/Grn), reaches the resource's own records.
    if (re.fullmatch(r'[vV]\d+', words[0]) or words[0].lower() == 'header') and rtype.lower().startswith(segs[0].lower()):
        continue
    if prefix == 'W ' and record_type(reply) != record_type(body):
        continue
    name = segs[0] + '/' + words[0]
    if len(words) > 1 and not VERB.match(words[1]) and word_types[name] and rtype not in word_types[name]:
        name += '/' + words[1]
    others = owner[rtype.lower()] - {segs[0]}
    sub.setdefault(name, next(iter(others)) if len(others) == 1 else name)

def seeded(segs, words):
    return words and os.path.exists(os.path.join(HERE, '..', 'seed', segs[0] + '.' + words[0] + '.json'))


# The records of a type that no resource holds as its own (api/X, api/X/{id}) and that a seeded word holds
# (DocumentStatus in seed/PurchaseOrder.GetAllDocumentStatus.json) are read from that list by the other reads of
# that type that have no list of their own (api/Dashboard/GetStatus).
plain_types = {rtype for prefix, path, k, names, rtype, reply, body in calls if rtype and re.fullmatch(r'[^/]+(/\*)?', path)}
seeded_types = {}
for prefix, path, k, names, rtype, reply, body in calls:
    segs = path.split('/')
    words = [s for s in segs[1:] if s != '*']
    if prefix == 'R ' and rtype and rtype not in plain_types and seeded(segs, words):
        seeded_types.setdefault(rtype, segs[0] + '/' + words[0])

table = {}
for prefix, path, k, names, rtype, reply, body in calls:
    segs = path.split('/')
    words = [s for s in segs[1:] if s != '*']
    store = sub.get('/'.join(segs[:1] + words[:2]), sub.get('/'.join(segs[:1] + words[:1]), '')) if words else ''
    # A word with a seed list of its own (seed/Machines.GetMachineDevices.json) reads that list.
    if not store and seeded(segs, words):
        store = segs[0] + '/' + words[0]
    if not store and words and prefix == 'R ' and rtype in seeded_types:
        store = seeded_types[rtype]
    if k is None and not store and not any(names):
        continue
    value = (k or '') + ('|' + ','.join(names) if any(names) or store else '') + ('|' + store if store else '')
    key = prefix + path
    if key not in table or (not table[key].split('|')[0] and k):
        table[key] = value

# An adaptor's route that no service names is a page of its records; under api/X/Word, records of a type
# that is not X's own live in the list "X/Word" (or the list the services already give that word).
for path, names, rtype in adaptor_calls:
    key = 'R ' + path
    if key in table:
        continue
    segs = path.split('/')
    words = [s for s in segs[1:] if s != '*']
    store = ''
    if words:
        store = sub.get('/'.join(segs[:1] + words[:1]), '')
        others = owner[rtype.lower()] - {segs[0]} if rtype else set()
        if not store and rtype and rtype not in own[segs[0]]:
            store = next(iter(others)) if len(others) == 1 else segs[0] + '/' + words[0]
    table[key] = 'paged' + ('|' + ','.join(names) if any(names) or store else '') + ('|' + store if store else '')

with open(OUT, 'w', encoding='utf-8') as f:
    json.dump(dict(sorted(table.items(), key=lambda kv: kv[0].lower())), f, indent=0)
    f.write('\n')
print(len(table), 'routes')

# The variables a screen fills from its screen dictionary, and the keys it reads from them: written
# out ("Status"), or held in a property the code sets to a written-out value (dictionary[result.Status]
# with Status = "Closed" set where result is made).
holders = set()
for text in texts:
    holders.update(re.findall(r'([A-Za-z_]\w*)\s*=\s*await\s+[\w.]+\.(?:GetDictionary|GetScreenDictionary\w*|GetDictionaryAsync)\(', text))
    # A dictionary of words handed to a component or a helper (CPDictionary, CDictionary, a parameter dic):
    # every member or parameter of text-to-text type, other than the permission sets.
    holders.update(n for n in re.findall(r'\bI?Dictionary<\s*string\s*,\s*string\s*>\??\s+([A-Za-z_]\w*)\s*[{=;,)]', text)
                   if not re.search('perm', n, re.I))


def balanced(text, start, open_ch='(', close_ch=')'):
    """The end of the bracketed part that opens at text[start], or -1."""
    depth, i, quote = 0, start, None
    while i < len(text):
        ch = text[i]
        if quote:
            if ch == '\\':
                i += 1
            elif ch == quote:
                quote = None
        elif ch in '"\'':
            quote = ch
        elif ch == open_ch:
            depth += 1
        elif ch == close_ch:
            depth -= 1
            if depth == 0:
                return i
        i += 1
    return -1


def arguments(text):
    """The parts of an argument or parameter list, split at its top-level commas."""
    parts, depth, out, quote = [], 0, '', None
    for ch in text:
        if quote:
            quote = None if ch == quote and not out.endswith('\\') else quote
        elif ch in '"\'':
            quote = ch
        elif ch in '([{<':
            depth += 1
        elif ch in ')]}>' and not (ch == '>' and out.endswith('=')):  # the arrow of a lambda closes nothing
            depth -= 1
        elif ch == ',' and depth == 0:
            parts.append(out.strip())
            out = ''
            continue
        out += ch
    return parts + [out.strip()] if out.strip() else parts


NOT_METHODS = {'if', 'for', 'foreach', 'while', 'switch', 'catch', 'using', 'lock', 'return', 'new', 'nameof', 'typeof', 'when', 'fixed'}
# Each method declared with a string parameter: (file, name, private, parameter names, body).
methods = []
for index, text in enumerate(texts):
    for m in re.finditer(r'(\b\w+[\w<>\[\]?,.]*\s+)(\w+)\s*\(', text):
        if m.group(2) in NOT_METHODS or m.group(1).strip() in NOT_METHODS | {'await', 'else', 'throw', 'in', 'is', 'as'}:
            continue
        close = balanced(text, m.end() - 1)
        after = re.match(r'\s*(\{|=>)', text[close + 1:]) if close > 0 else None
        params = [re.match(r'^(?:this\s+)?[\w.<>\[\]?, ]+?\s+(\w+)\s*(?:=.*)?$', a, re.S) for a in arguments(text[m.end():close])]
        if not after or not params or not all(params) or 'string' not in text[m.end():close]:
            continue
        start = close + 1 + after.start(1)
        end = balanced(text, start, '{', '}') if after.group(1) == '{' else text.find(';', start)
        line = text[text.rfind('\n', 0, m.start()) + 1:m.start()]
        methods.append((index, m.group(2), 'public' not in line and 'protected' not in line and 'internal' not in line,
                        [p.group(1) for p in params], text[start:end]))
words, properties, members = set(), set(), set()
if holders:
    names = '|'.join(sorted(holders))
    for text in texts:
        words.update(re.findall(r'\b(?:%s)\s*[?!]?\[\s*"([^"]+)"\s*\]' % names, text))
        words.update(re.findall(r'\b(?:%s)\.GetValueOrDefault\(\s*"([^"]+)"' % names, text))
        properties.update(re.findall(r'\b(?:%s)\s*\??\[\s*@?\(?\s*\w+\??\.(\w+)\s*\)?\s*\]' % names, text))
        # A key held in a member of the screen (langDictionary[AlertMessage], GetValueOrDefault(ErrorMessage)):
        # the texts that member is set to.
        members.update(re.findall(r'\b(?:%s)\s*\??(?:\[|\.GetValueOrDefault\()\s*@?\(?\s*([A-Za-z_]\w*)\s*\)?\s*[\]),]' % names, text))
    # A helper whose parameter is looked up, directly or through another such helper (AddButton(..., "Assign
    # Yourself") with Text(textKey) and langDictionary[key]): the texts its callers pass at that place. What they
    # pass there otherwise is looked up as a key is: a property (TranslateTxt(ex.Message)), a member
    # (TranslateTxt(AddButtonText)), or what a method returns (TranslateTxt(PriceColumnName())).
    lookups = {}  # (file or None, method) -> places of the looked-up parameters
    returned = set()  # methods whose returned texts are looked up
    grew = True
    while grew:
        grew = False
        for index, method, private, params, body in methods:
            key = (index if private else None, method)
            for place, param in enumerate(params):
                if place in lookups.get(key, set()):
                    continue
                through = any(re.search(r'\b%s\s*\(' % m, body) and any(
                    len(args) > i and args[i] == param for args in
                    (arguments(body[c.end():balanced(body, c.end() - 1)]) for c in re.finditer(r'\b%s\s*\(' % m, body)) for i in places)
                    for (f, m), places in lookups.items() if f in (None, index))
                if through or re.search(r'\b(?:%s)\s*\??(?:\[|\.GetValueOrDefault\()\s*%s\s*[\]),]' % (names, param), body):
                    lookups.setdefault(key, set()).add(place)
                    grew = True
    for (file, method), places in lookups.items():
        for index, text in enumerate(texts):
            if file not in (None, index):
                continue
            for call in re.finditer(r'(?<![\w.])%s\s*\(' % method, text):
                close = balanced(text, call.end() - 1)
                if close < 0 or re.match(r'\s*(\{|=>)', text[close + 1:]):
                    continue
                args = arguments(text[call.end():close])
                for place in places:
                    if len(args) > place and not args[place].startswith('$'):
                        words.update(re.findall(r'(?<![$\w])"([^"]+)"', args[place]))
                        key = re.fullmatch(r'(?:(\w+)\??\.)?([A-Za-z_]\w*)\s*(\(\s*\))?', args[place])
                        if key and key.group(3):
                            returned.add(key.group(2))
                        elif key and key.group(1):
                            properties.add(key.group(2))
                        elif key and key.group(2)[0].isupper():
                            members.add(key.group(2))
    for text in texts:
        for method in returned:
            for body in re.finditer(r'\b%s\s*\(\s*\)\s*(=>|\{)' % method, text):
                end = text.find(';', body.end()) if body.group(1) == '=>' else balanced(text, body.end() - 1, '{', '}')
                part = text[body.end():end]
                for value in [part] if body.group(1) == '=>' else re.findall(r'\breturn\b([^;]*);', part):
                    words.update(re.findall(r'(?<![$\w])"([^"]+)"', value))
        for prop in properties:
            words.update(re.findall(r'\bnew\s+\w+\s*\{[^{}]*\b%s\s*=\s*"([^"]+)"' % prop, text))
            # A value the code tells apart before it looks it up (x.Description == "transferred Balance" ? dic[x.Description] : ...).
            words.update(re.findall(r'\.%s\s*==\s*"([^"]+)"\s*\?' % prop, text))
        # An exception's message shown through a dictionary (langDictionary[ex.Message]): the texts the code throws.
        if 'Message' in properties:
            words.update(re.findall(r'\bthrow\s+new\s+\w*Exception\s*\(\s*"([^"]+)"', text))
    # A key made from a component parameter (dictionary[Name], dictionary[partnerType + " Statements"]):
    # the texts the callers pass for that parameter (AddAttribute(n, "Name", "Client") or Name="Client").
    keyed = set()
    for text in texts:
        keyed.update(re.findall(r'\b(?:%s)\s*\??\[\s*(\w+)\s*(?:\+\s*"([^"]*)"\s*)?\]' % names, text))
    for param, suffix in keyed:
        if param[0].islower() and not suffix:
            continue
        for text in texts:
            for value in re.findall(r'AddAttribute\(\s*\d+\s*,\s*"%s"\s*,\s*(?:\(object\))?"([^"]+)"\s*\)|\b%s="([^"@(]+)"' % (param, param), text, re.I):
                words.update(v + suffix for v in value if v)
    for text in texts:
        for member in members:
            words.update(re.findall(r'\b%s\s*(?:\{\s*get;\s*set;\s*\}\s*)?=\s*\$?"([^"]+)"' % member, text))
# Razor expressions and code the patterns caught on the way are no words.
words = {w for w in words if not w.startswith('@') and '\n' not in w and not re.fullmatch(r'(\{[^{}]*\})+', w)}
with open(WORDS, 'w', encoding='utf-8') as f:
    json.dump([{'id': 1, 'screenId': 0, 'words': sorted(words)}], f, ensure_ascii=False, indent=0)
    f.write('\n')
print(len(words), 'dictionary words')
