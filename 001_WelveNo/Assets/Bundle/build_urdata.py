#!/usr/bin/env python3
"""Builds the game's updatable resources, StreamingAssets/URData, from the plain files here.

Every folder under Bundle/ named like a bundle (data/config.abb, data/lang/chinesetraditional.abm,
...) becomes that asset bundle: in the engine stand-in an AssetBundle file is a zip of its assets,
stored by their path inside the folder (the asset names the game loads them by). As CibaURFileUpdater expects, each bundle ships gzipped as <name>.za, the
manifest bundle is URData (a zip holding the text entry AssetBundleManifest, one bundle per line)
and index.list lists every file as name|md5|size after the data time line !!yyyyMMddHHmmss.

usage: build_urdata.py [yyyyMMddHHmmss]   (the data time; default: now)
The output is committed; rebuild it after changing a file here.
"""
import gzip, hashlib, io, os, shutil, sys, time, zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
OUT = os.path.join(os.path.dirname(HERE), 'StreamingAssets', 'URData')
BUNDLE_EXTS = ('.abb', '.abe', '.abm')


def zip_of(entries):
    """A zip of (name, bytes) with fixed dates, so that the same files give the same bytes."""
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
        for name, data in sorted(entries):
            z.writestr(zipfile.ZipInfo(name, (1980, 1, 1, 0, 0, 0)), data, zipfile.ZIP_DEFLATED)
    return buf.getvalue()


def main():
    data_time = sys.argv[1] if len(sys.argv) > 1 else time.strftime('%Y%m%d%H%M%S')
    bundles = []
    for root, dirs, files in os.walk(HERE):
        dirs.sort()
        if os.path.splitext(root)[1] in BUNDLE_EXTS:
            name = os.path.relpath(root, HERE).replace(os.sep, '/').lower()
            entries = []
            for sub, _, subfiles in os.walk(root):
                for f in subfiles:
                    path = os.path.join(sub, f)
                    entries.append((os.path.relpath(path, root).replace(os.sep, '/'), open(path, 'rb').read()))
            bundles.append((name, zip_of(entries)))
            dirs[:] = []
    bundles.sort()

    if os.path.isdir(OUT):
        shutil.rmtree(OUT)
    lines = ['!!' + data_time]
    for name, data in bundles:
        packed = gzip.compress(data, mtime=0)
        path = os.path.join(OUT, name + '.za')
        os.makedirs(os.path.dirname(path), exist_ok=True)
        open(path, 'wb').write(packed)
        lines.append('%s|%s|%d' % (name, hashlib.md5(data).hexdigest(), len(packed)))

    manifest = zip_of([('AssetBundleManifest.txt', ''.join(n + ':\n' for n, _ in bundles).encode())])
    open(os.path.join(OUT, 'URData'), 'wb').write(manifest)
    lines.append('URData|%s|%d' % (hashlib.md5(manifest).hexdigest(), len(manifest)))
    open(os.path.join(OUT, 'index.list'), 'w', newline='\n').write('\n'.join(lines) + '\n')
    print('%d bundles, data time %s -> %s' % (len(bundles), data_time, OUT))


if __name__ == '__main__':
    main()
