# Stand-in data builder: packs the files under stubs/update/ into the updater's package
# stubs/www/update/PXUpdate.zip (served by the web stand-in), which holds PXUpdate.udf.
# .udf layout (read by SuperUpdater Compress.GZip.Decompress): one gzip stream of records, each
# Int32 path byte count, the relative path (UTF-8, '/' separated), Int64 file length, the file's bytes
# (numbers little-endian). Files under pxupdate/ are taken over by the main program at its next start.
# The package also carries the main program built as the seeded newest version (1.0.0.1), under pxupdate/:
# the main program takes it over at its next start, so the update is not offered again.
# Usage: python3 stubs/make-update.py   (after the solution is built; test.sh and start.sh run it)
import gzip
import io
import os
import shutil
import struct
import subprocess
import tempfile
import zipfile

here = os.path.dirname(os.path.abspath(__file__))
src = os.path.join(here, "update")
out = os.path.join(here, "www", "update", "PXUpdate.zip")

main = "\u76ae\u4f11\u5065\u5eb7\u52a9\u7406.exe"
build = tempfile.mkdtemp()
subprocess.run(["dotnet", "build", os.path.join(here, "..", "GALNOFEN", "GALNOFEN.csproj"), "-nologo", "-v", "q",
                "-p:Version=1.0.0.1", "-p:FileVersion=1.0.0.1", "-p:OutDir=" + build + "/"],
               check=True, stdout=subprocess.DEVNULL)
files = [(os.path.join(root, name), os.path.relpath(os.path.join(root, name), src))
         for root, dirs, names in sorted(os.walk(src)) for name in sorted(names)]
files.append((os.path.join(build, main), "pxupdate/" + main))

records = io.BytesIO()
for path, rel in files:
    rel = rel.replace(os.sep, "/").encode("utf-8")
    with open(path, "rb") as f:
        data = f.read()
    records.write(struct.pack("<i", len(rel)) + rel + struct.pack("<q", len(data)) + data)
shutil.rmtree(build)

udf = gzip.compress(records.getvalue(), mtime=0)
os.makedirs(os.path.dirname(out), exist_ok=True)
with zipfile.ZipFile(out, "w", zipfile.ZIP_DEFLATED) as z:
    info = zipfile.ZipInfo("PXUpdate.udf", date_time=(2020, 1, 1, 0, 0, 0))
    info.compress_type = zipfile.ZIP_DEFLATED
    z.writestr(info, udf)
print(out)
