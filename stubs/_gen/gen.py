# Writes stand-in files from compact specs: gen.py <project> <specfile>
# spec format: blocks separated by lines "=== <Namespace> <RelDir> | <declaration> | <summary> | <what it stands in for>"
# followed by member lines: "/ doc text" (summary for next member) and code lines (copied verbatim, indented by 8).
import sys, os
proj, spec = sys.argv[1], sys.argv[2]
vendor = {'Telerik.Windows.Controls': 'Telerik UI for WPF (Telerik.Windows.Controls)',
          'Telerik.Windows.Documents.Spreadsheet': 'Telerik Document Processing (Telerik.Windows.Documents.Spreadsheet)'}[proj]
blocks = open(spec).read().split('\n=== ')
for b in blocks:
    b = b.strip('\n')
    if not b: continue
    if b.startswith('=== '): b = b[4:]
    head, *lines = b.split('\n')
    nsdir, decl, summary, stands = [x.strip() for x in head.split('|')]
    ns, reldir = nsdir.split()
    usings = []
    body = []
    for l in lines:
        if l.startswith('using '):
            usings.append(l); continue
        if l.startswith('/ '):
            body.append('        /// <summary>\n        /// ' + l[2:] + '\n        /// </summary>')
        elif l.strip() == '':
            body.append('')
        else:
            body.append('        ' + l if not l.startswith('#') else l[1:])
    name = decl.split('(')[0].split(':')[0].split()[-1].split('<')[0]
    out = [f'// Stand-in for {vendor}: {stands}.', f'namespace {ns}', '{']
    for u in usings: out.append('    ' + u)
    if usings: out.append('')
    out += ['    /// <summary>', f'    /// {summary}', '    /// </summary>', f'    {decl}', '    {']
    # blank line between members
    txt = '\n'.join(body).strip('\n')
    out.append(txt) if txt else None
    out += ['    }', '}', '']
    d = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', proj, reldir)
    os.makedirs(d, exist_ok=True)
    open(os.path.join(d, name + '.cs'), 'w').write('\n'.join(o for o in out if o is not None))
