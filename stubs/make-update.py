# Stand-in data builder: packs the files under stubs/update/ into the updater's package
# stubs/www/update/PXUpdate.zip (served by the web stand-in), which holds PXUpdate.udf.
# .udf layout (read by 007_SuperUpdater Compress.GZip.Decompress): one gzip stream of records, each
# Int32 path byte count, the relative path (UTF-8, '/' separated), Int64 file length, the file's bytes
# (numbers little-endian). Files under pxupdate/ are taken over by the main program at its next start.
# Usage: python3 stubs/make-update.py   (standard library only; output is the same on every run)
import gzip
import io
import os
import struct
import zipfile

here = os.path.dirname(os.path.abspath(__file__))
src = os.path.join(here, "update")
out = os.path.join(here, "www", "update", "PXUpdate.zip")

records = io.BytesIO()
for root, dirs, files in os.walk(src):
    dirs.sort()
    for name in sorted(files):
        path = os.path.join(root, name)
        rel = os.path.relpath(path, src).replace(os.sep, "/").encode("utf-8")
        with open(path, "rb") as f:
            data = f.read()
        records.write(struct.pack("<i", len(rel)) + rel + struct.pack("<q", len(data)) + data)

udf = gzip.compress(records.getvalue(), mtime=0)
os.makedirs(os.path.dirname(out), exist_ok=True)
with zipfile.ZipFile(out, "w", zipfile.ZIP_DEFLATED) as z:
    info = zipfile.ZipInfo("PXUpdate.udf", date_time=(2020, 1, 1, 0, 0, 0))
    info.compress_type = zipfile.ZIP_DEFLATED
    z.writestr(info, udf)
print(out)
