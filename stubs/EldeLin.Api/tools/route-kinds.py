# Stand-in helper: lists, for each api/ route the client calls, the kind of answer it reads (list, paged, object, bool, ...) into seed/_routes.json,
# and the words the screens look up in their screen dictionaries into seed/ScreenWord.json.
# Run from the repository root: python3 stubs/EldeLin.Api/tools/route-kinds.py
import json, os, re

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', '..')
SOURCES = [os.path.join(ROOT, '001_EldeLinBlazorShared', 'src')]
OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'seed', '_routes.json')
WORDS = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'seed', 'ScreenWord.json')

CALL = re.compile(r'\.(Get|Update|Add|Delete|GetFromJsonAsync|PostAsJsonAsync|PutAsJsonAsync|GetAsync|PostAsync|PutAsync|DeleteAsync)\s*'
                  r'(?:<((?:[^<>()]|<(?:[^<>]|<[^<>]*>)*>)*)>)?\s*\(\s*\$?@?"(/?api/[^"]*)"', re.S)
READS = {'Get', 'GetFromJsonAsync', 'GetAsync'}
# Raw HttpClient calls name the answer's type where they read the body, a few lines further on.
READ_BODY = re.compile(r'(?:ReadFromJsonAsync|DeserializeObject|Deserialize)\s*<((?:[^<>()]|<(?:[^<>]|<[^<>]*>)*>)*)>')


def first_type(args):
    depth, out = 0, ''
    for ch in args or '':
        depth += ch == '<'
        depth -= ch == '>'
        if ch == ',' and depth == 0:
            break
        out += ch
    return out.strip().rstrip('?')


def kind(t):
    if not t or t == 'object':
        return None
    if re.match(r'(\w+\.)*PagedList\b', t):
        return 'paged'
    if re.match(r'(System\.Collections\.Generic\.)?(IEnumerable|List|ICollection|IList|IReadOnlyList|ObservableCollection|HashSet)\b', t) or t.endswith('[]'):
        return 'list'
    if re.match(r'I?Dictionary\b', t):
        return 'dict'
    if t in ('bool', 'Boolean'):
        return 'bool'
    if t in ('int', 'long', 'double', 'decimal', 'short', 'byte', 'float', 'uint'):
        return 'number'
    if t in ('string', 'String'):
        return 'string'
    return 'object'


def pattern(route):
    """Resource/Action/* and the names of the values under each "*" ("" for a literal number)."""
    path = route.split('?')[0].lstrip('/')[len('api/'):].strip('/')
    segs = [s for s in path.split('/') if s]
    names = [re.sub(r'^.*\.', '', s.strip('{}')) if s.startswith('{') and s.endswith('}') else '' for s in segs if '{' in s or s.isdigit()]
    return '/'.join('*' if ('{' in s or s.isdigit()) else s for s in segs), names


texts = []
for src in SOURCES:
    for folder, _, files in os.walk(src):
        for name in files:
            if name.endswith(('.cs', '.razor')):
                texts.append(open(os.path.join(folder, name), encoding='utf-8', errors='ignore').read())

table = {}
for text in texts:
    for match in CALL.finditer(text):
        method, args, route = match.groups()
        if not args and method.endswith('Async'):
            later = READ_BODY.search(text, match.end(), match.end() + 800)
            args = later.group(1) if later else None
        k = kind(first_type(args))
        if k is None:
            continue
        path, names = pattern(route)
        key = ('R ' if method in READS else 'W ') + path
        table.setdefault(key, k + ('|' + ','.join(names) if any(names) else ''))

with open(OUT, 'w', encoding='utf-8') as f:
    json.dump(dict(sorted(table.items(), key=lambda kv: kv[0].lower())), f, indent=0)
    f.write('\n')
print(len(table), 'routes')

# The variables a screen fills from its screen dictionary, and the keys it reads from them.
holders = set()
for text in texts:
    holders.update(re.findall(r'([A-Za-z_]\w*)\s*=\s*await\s+[\w.]+\.(?:GetDictionary|GetScreenDictionary\w*|GetDictionaryAsync)\(', text))
words = set()
if holders:
    names = '|'.join(sorted(holders))
    for text in texts:
        words.update(re.findall(r'\b(?:%s)\s*\??\[\s*"([^"]+)"\s*\]' % names, text))
        words.update(re.findall(r'\b(?:%s)\.GetValueOrDefault\(\s*"([^"]+)"' % names, text))
with open(WORDS, 'w', encoding='utf-8') as f:
    json.dump([{'id': 1, 'screenId': 0, 'words': sorted(words)}], f, ensure_ascii=False, indent=0)
    f.write('\n')
print(len(words), 'dictionary words')
