# Generator of the web stand-in's files (stubs/www) and of the main program's built-in routines (GALNOFEN/Sport).
"""Usage: python3 stubs/make_www.py   (from anywhere; rewrites the files, the same bytes each run;
stubs/run.sh runs it as the stand-ins start)

A .kavi is a PUBLIC.Packer archive: per entry an Int64 LE length, the name in 256 bytes of
UTF-16LE (NUL padded), then the data. Entries: <code>.png, <code>.txt, <code>.mp4, <code>.lrc.
The txt holds one field per line (UTF-8): code, title, duration "MM分SS秒", people, dubbing type.
Media files are blank placeholders.
"""
import os
import struct
import zipfile
import zlib

HERE = os.path.dirname(os.path.abspath(__file__))
WWW = os.path.join(HERE, "www")
SPORT_BUILTIN = os.path.join(HERE, "..", "GALNOFEN", "Sport")

# code, title, duration, people, dubbing type (online routines AD002/3/5 match seed.sql)
ROUTINES = [
    ("AD001", "办公室健身操", "00分20秒", "办公室人员", "普通话"),
    ("AD004", "眼部放松操", "00分20秒", "电脑使用者", "普通话"),
    ("AD002", "颈肩放松操", "00分20秒", "办公室人员", "普通话"),
    ("AD003", "腰背伸展操", "00分20秒", "久坐人群", "普通话"),
    ("AD005", "手腕活动操", "00分20秒", "电脑使用者", "普通话"),
]
BUILTIN = ("AD001", "AD004")
VIDEOS = ("VD001", "VD002", "VD003")
ADS = {"F0001.mp4": "mp4", "E0001.mp4": "mp4", "P0001.png": "png"}
ZIP_TIME = (2020, 1, 1, 0, 0, 0)


def png(width, height, rgb):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data) & 0xFFFFFFFF)
    raw = b"".join(b"\x00" + bytes(rgb) * width for _ in range(height))
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(raw, 9)) + chunk(b"IEND", b""))


def mp4(size=64):
    ftyp = struct.pack(">I", 24) + b"ftypisom" + struct.pack(">I", 512) + b"isommp41"
    return ftyp + struct.pack(">I", size - len(ftyp)) + b"free" + bytes(size - len(ftyp) - 8)


def mp3(frames):
    # silent MPEG-1 layer III frames, 128 kbit/s, 44.1 kHz: 417 bytes each
    return (b"\xff\xfb\x90\x64" + bytes(413)) * frames


def lrc(title):
    return ("[ti:%s]\n[00:00.00]%s\n[00:05.00]准备开始\n[00:10.00]跟着做动作\n[00:18.00]结束，放松\n" % (title, title)).encode("utf-8")


def kavi(code, fields):
    entries = [(code + ".png", png(144, 90, (200, 220, 235))),
               (code + ".txt", "\n".join(fields).encode("utf-8")),
               (code + ".mp4", mp4()),
               (code + ".lrc", lrc(fields[1]))]
    out = b""
    for name, data in entries:
        out += struct.pack("<q", len(data)) + name.encode("utf-16-le").ljust(256, b"\x00") + data
    return out


def write(path, data):
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)


def main():
    for fields in ROUTINES:
        code = fields[0]
        files = {code + ".kavi": kavi(code, fields),
                 code + "-CN.mp3": mp3(1000 if code == "AD002" else 8),   # AD002.zip > 350 KB: 4 ranged segments
                 code + "-B.mp3": mp3(8)}
        if code in BUILTIN:
            for name, data in files.items():
                write(os.path.join(SPORT_BUILTIN, name), data)
            continue
        write(os.path.join(WWW, "sport", code + ".png"), png(144, 90, (200, 220, 235)))
        write(os.path.join(WWW, "sport", code + "-CN.mp3"), files[code + "-CN.mp3"])
        path = os.path.join(WWW, "sport", code + ".zip")
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with zipfile.ZipFile(path, "w", zipfile.ZIP_STORED) as z:
            for name, data in files.items():
                z.writestr(zipfile.ZipInfo(name, ZIP_TIME), data)
    for code in VIDEOS:
        write(os.path.join(WWW, "video", code + ".png"), png(144, 90, (220, 235, 200)))
        write(os.path.join(WWW, "video", code + ".mp4"), mp4(2048))
    for name, kind in ADS.items():
        write(os.path.join(WWW, "ad", name), png(300, 100, (235, 220, 200)) if kind == "png" else mp4(1024))


if __name__ == "__main__":
    main()
