# Stand-in for the SQL Server: a small TDS 7.4 server that runs the SQL it receives on sqlite3.
"""Usage: python3 server.py [port]   (listens on 127.0.0.1, default port 1433)

The database is made fresh from seed.sql (schema + data) in a temporary folder at each start.
Stored procedures are rows of Sys_Procedure (Name, Body): the body's statements run with the
call's parameters. Login: database galnofen, user galnofen, password stand-in.
"""
import os
import re
import shutil
import signal
import socketserver
import sqlite3
import struct
import sys
import tempfile
import threading
import time

HERE = os.path.dirname(os.path.abspath(__file__))
DB_NAME, DB_USER, DB_PWD = "galnofen", "galnofen", "stand-in"
COLLATION = b"\x09\x04\xd0\x00\x34"   # SQL_Latin1_General_CP1_CI_AS
DB_FILE = None

# token types
COLMETADATA, ROW, DONE, DONEPROC, DONEINPROC = 0x81, 0xD1, 0xFD, 0xFE, 0xFF
ERROR, LOGINACK, ENVCHANGE, RETURNSTATUS = 0xAA, 0xAD, 0xE3, 0x79
DONE_MORE, DONE_ERROR, DONE_COUNT, DONE_ATTN = 0x01, 0x02, 0x10, 0x20


def make_db():
    global DB_FILE
    folder = tempfile.mkdtemp(prefix="galnofen-db-")
    DB_FILE = os.path.join(folder, DB_NAME + ".sqlite")
    con = sqlite3.connect(DB_FILE)
    with open(os.path.join(HERE, "seed.sql"), encoding="utf-8") as f:
        con.executescript(f.read())
    con.commit()
    con.close()
    return folder


def us_varchar(s):
    b = s.encode("utf-16-le")
    return struct.pack("<H", len(b) // 2) + b


def b_varchar(s):
    b = s.encode("utf-16-le")
    return struct.pack("<B", len(b) // 2) + b


def done(token, status, curcmd=0, count=0):
    return struct.pack("<BHHQ", token, status, curcmd, count)


def error_token(number, msg, cls=16, proc=""):
    body = struct.pack("<iBB", number, 1, cls) + us_varchar(msg) + b_varchar("dbserver") + b_varchar(proc) + struct.pack("<i", 1)
    return struct.pack("<BH", ERROR, len(body)) + body


def env_change(kind, new, old):
    body = bytes([kind]) + b_varchar(new) + b_varchar(old)
    return struct.pack("<BH", ENVCHANGE, len(body)) + body


# ---- SQL: T-SQL spellings sqlite does not read -----------------------------------------------
def translate(sql):
    out, parts = [], re.split(r"('(?:[^']|'')*')", sql)
    for i, p in enumerate(parts):
        if i % 2:   # string literal
            out.append(p)
            continue
        p = re.sub(r"(?i)\[?\bdbo\]?\.", "", p)
        p = re.sub(r"(?i)\bN$", "", p) if i + 1 < len(parts) else p   # N'...' literal
        out.append(p)
    return "".join(out)


def split_statements(sql):
    stmts, buf = [], ""
    for part in re.split(r"(;)", sql):
        buf += part
        if part == ";" and sqlite3.complete_statement(buf):
            stmts.append(buf)
            buf = ""
    if buf.strip():
        stmts.append(buf)
    return [s for s in stmts if s.strip().strip(";").strip()]


def sqlite_connect():
    con = sqlite3.connect(DB_FILE, timeout=10, isolation_level=None, check_same_thread=False)
    con.create_function("getdate", 0, lambda: time.strftime("%Y-%m-%d %H:%M:%S"))
    return con


# ---- result encoding --------------------------------------------------------------------------
def column_kind(values):
    kinds = {type(v) for v in values if v is not None}
    if kinds == {int}:
        return "int" if all(-2**31 <= v < 2**31 for v in values if v is not None) else "bigint"
    if kinds and kinds <= {int, float}:
        return "float"
    if kinds == {bytes}:
        return "binary"
    return "nvarchar"


def result_set(names, rows):
    kinds = [column_kind([r[i] for r in rows]) for i in range(len(names))]
    out = bytearray(struct.pack("<BH", COLMETADATA, len(names)))
    for name, kind in zip(names, kinds):
        out += struct.pack("<IH", 0, 0x0001)   # user type, flags: nullable
        if kind == "int":
            out += b"\x26\x04"
        elif kind == "bigint":
            out += b"\x26\x08"
        elif kind == "float":
            out += b"\x6d\x08"
        elif kind == "binary":
            out += b"\xa5" + struct.pack("<H", 8000)
        else:
            out += b"\xe7" + struct.pack("<H", 8000) + COLLATION
        out += b_varchar(name or "")
    for r in rows:
        out.append(ROW)
        for v, kind in zip(r, kinds):
            if v is None:
                out += b"\x00" if kind in ("int", "bigint", "float") else b"\xff\xff"
            elif kind == "int":
                out += struct.pack("<Bi", 4, v)
            elif kind == "bigint":
                out += struct.pack("<Bq", 8, v)
            elif kind == "float":
                out += struct.pack("<Bd", 8, float(v))
            elif kind == "binary":
                out += struct.pack("<H", len(v[:8000])) + v[:8000]
            else:
                b = str(v).encode("utf-16-le")[:8000]
                out += struct.pack("<H", len(b)) + b
    return bytes(out)


# ---- request decoding -------------------------------------------------------------------------
class Reader:
    def __init__(self, data, pos=0):
        self.d, self.p = data, pos

    def take(self, n):
        v = self.d[self.p:self.p + n]
        self.p += n
        return v

    def u8(self): return self.take(1)[0]
    def u16(self): return struct.unpack("<H", self.take(2))[0]
    def u32(self): return struct.unpack("<I", self.take(4))[0]

    def skip_all_headers(self):
        total = struct.unpack("<I", self.d[self.p:self.p + 4])[0]
        self.p += total

    def plp(self):
        total = struct.unpack("<Q", self.take(8))[0]
        if total == 0xFFFFFFFFFFFFFFFF:
            return None
        out = b""
        while True:
            n = self.u32()
            if n == 0:
                return out
            out += self.take(n)

    def typed_value(self):
        t = self.u8()
        if t in (0x26, 0x68):                       # INTN BITN
            self.u8()
            n = self.u8()
            raw = self.take(n)
            return int.from_bytes(raw, "little", signed=True) if n else None
        if t in (0x30, 0x34, 0x38, 0x7F, 0x32):     # fixed INT1 INT2 INT4 INT8 BIT
            n = {0x30: 1, 0x34: 2, 0x38: 4, 0x7F: 8, 0x32: 1}[t]
            return int.from_bytes(self.take(n), "little", signed=t != 0x30)
        if t in (0xE7, 0xEF, 0xA7, 0xAF):           # NVARCHAR NCHAR VARCHAR CHAR
            maxlen = self.u16()
            self.take(5)
            enc = "utf-16-le" if t in (0xE7, 0xEF) else "latin-1"
            if maxlen == 0xFFFF:
                raw = self.plp()
            else:
                n = self.u16()
                raw = None if n == 0xFFFF else self.take(n)
            return None if raw is None else raw.decode(enc)
        if t in (0xA5, 0xAD):                       # VARBINARY BINARY
            maxlen = self.u16()
            if maxlen == 0xFFFF:
                return self.plp()
            n = self.u16()
            return None if n == 0xFFFF else self.take(n)
        raise ValueError("parameter type 0x%02x is not supported" % t)


def parse_rpc(data):
    r = Reader(data)
    r.skip_all_headers()
    n = r.u16()
    name = {10: "sp_executesql"}.get(r.u16(), "?") if n == 0xFFFF else r.take(n * 2).decode("utf-16-le")
    r.u16()   # option flags
    params = []
    while r.p < len(r.d) and r.d[r.p] not in (0x80, 0xFF, 0xFE):
        pname = r.take(r.u8() * 2).decode("utf-16-le")
        r.u8()    # status flags
        params.append((pname, r.typed_value()))
    return name, params


# ---- running SQL ------------------------------------------------------------------------------
class Session:
    def __init__(self):
        self.con = sqlite_connect()

    def run(self, sql, params, done_token):
        """Runs each statement; returns (token bytes, ok)."""
        out = bytearray()
        for stmt in split_statements(sql):
            stmt = translate(stmt)
            names = set(re.findall(r"[@:$](\w+)", re.sub(r"'(?:[^']|'')*'", "", stmt)))
            args = {k: v for k, v in params.items() if k in names}
            try:
                cur = self.con.execute(stmt, args)
                if cur.description is not None:
                    rows = cur.fetchall()
                    out += result_set([d[0] for d in cur.description], rows)
                    out += done(done_token, DONE_MORE | DONE_COUNT, 0xC1, len(rows))
                else:
                    word = stmt.split(None, 1)[0].lower() if stmt.split() else ""
                    curcmd = {"insert": 0xC3, "delete": 0xC4, "update": 0xC5}.get(word, 0)
                    count = cur.rowcount if cur.rowcount >= 0 else 0
                    status = DONE_MORE | (DONE_COUNT if curcmd else 0)
                    out += done(done_token, status, curcmd, count)
            except (sqlite3.Error, ValueError) as e:
                out += error_token(50000, "sqlite: %s" % e)
                out += done(done_token, DONE_MORE | DONE_ERROR)
                return bytes(out), False
        return bytes(out), True

    def batch(self, data):
        r = Reader(data)
        r.skip_all_headers()
        sql = r.d[r.p:].decode("utf-16-le")
        tokens, ok = self.run(sql, {}, DONE)
        return tokens + done(DONE, 0 if ok else DONE_ERROR)

    def rpc(self, data):
        try:
            name, params = parse_rpc(data)
        except (ValueError, IndexError, struct.error) as e:
            return error_token(8009, "bad RPC request: %s" % e) + done(DONE, DONE_ERROR)
        values = {p.lstrip("@"): v for p, v in params if p}
        proc = re.sub(r"(?i)^(\[?dbo\]?\.)", "", name).strip("[]")
        if proc.lower() == "sp_executesql":
            sql = params[0][1] if params else ""
            if params and params[0][0].lstrip("@").lower() == "stmt":
                values.pop("stmt", None)
            values.pop("params", None)
        else:
            row = self.con.execute("SELECT Body FROM Sys_Procedure WHERE Name = ? COLLATE NOCASE", (proc,)).fetchone()
            if row is None:
                return error_token(2812, "Could not find stored procedure '%s'." % name, proc=name) + done(DONEPROC, DONE_ERROR)
            sql = row[0]
        tokens, ok = self.run(sql, values, DONEINPROC)
        return tokens + struct.pack("<Bi", RETURNSTATUS, 0 if ok else -6) + done(DONEPROC, 0 if ok else DONE_ERROR)


# ---- the connection ---------------------------------------------------------------------------
class Handler(socketserver.BaseRequestHandler):
    def setup(self):
        self.packet_size = 4096
        self.session = None

    def read_message(self):
        data, kind = b"", None
        while True:
            head = self.recv_exact(8)
            if head is None:
                return None, None
            kind, status, length = head[0], head[1], struct.unpack(">H", head[2:4])[0]
            body = self.recv_exact(length - 8)
            if body is None:
                return None, None
            data += body
            if status & 0x01:
                return kind, data

    def recv_exact(self, n):
        buf = b""
        while len(buf) < n:
            try:
                chunk = self.request.recv(n - len(buf))
            except OSError:
                return None
            if not chunk:
                return None
            buf += chunk
        return buf

    def send_message(self, payload, kind=0x04):
        step = self.packet_size - 8
        chunks = [payload[i:i + step] for i in range(0, len(payload), step)] or [b""]
        for i, c in enumerate(chunks):
            last = i == len(chunks) - 1
            self.request.sendall(struct.pack(">BBHHBB", kind, 1 if last else 0, len(c) + 8, 0, (i + 1) % 256, 0) + c)

    def handle(self):
        try:
            self.serve()
        except OSError:
            pass   # the client went away

    def serve(self):
        while True:
            kind, data = self.read_message()
            if kind is None:
                break
            if kind == 0x12:
                self.send_message(self.prelogin())
            elif kind == 0x10:
                reply, ok = self.login(data)
                self.send_message(reply)
                if not ok:
                    break
            elif kind == 0x01 and self.session:
                self.send_message(self.session.batch(data))
            elif kind == 0x03 and self.session:
                self.send_message(self.session.rpc(data))
            elif kind == 0x06:
                self.send_message(done(DONE, DONE_ATTN))
            else:
                self.send_message(error_token(4002, "unexpected packet type 0x%02x" % kind, 20) + done(DONE, DONE_ERROR))
                break

    def prelogin(self):
        opts = [(0x00, bytes([11, 0, 0x0c, 0x38, 0, 0])), (0x01, b"\x02"), (0x02, b"\x00"), (0x04, b"\x00")]
        head_len = 5 * len(opts) + 1
        head, body = b"", b""
        for token, value in opts:
            head += struct.pack(">BHH", token, head_len + len(body), len(value))
            body += value
        return head + b"\xff" + body

    def login(self, data):
        def field(off):
            o, n = struct.unpack("<HH", data[off:off + 4])
            return data[o:o + n * 2]
        self.packet_size = max(512, min(32767, struct.unpack("<I", data[8:12])[0] or 4096))
        user = field(40).decode("utf-16-le")
        pwd = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(44)).decode("utf-16-le")
        db = field(68).decode("utf-16-le") or DB_NAME
        if user != DB_USER or pwd != DB_PWD:
            return error_token(18456, "Login failed for user '%s'." % user, 14) + done(DONE, DONE_ERROR), False
        if db.lower() != DB_NAME:
            return error_token(4060, "Cannot open database \"%s\" requested by the login." % db, 11) + done(DONE, DONE_ERROR), False
        self.session = Session()
        ack = b"\x01" + bytes([0x74, 0, 0, 0x04]) + b_varchar("Microsoft SQL Server") + bytes([11, 0, 0x0c, 0x38])
        out = env_change(1, DB_NAME, "master")
        collation = bytes([7, 5]) + COLLATION + b"\x00"
        out += struct.pack("<BH", ENVCHANGE, len(collation)) + collation
        out += struct.pack("<BH", LOGINACK, len(ack)) + ack
        out += env_change(4, str(self.packet_size), "4096")
        return out + done(DONE, 0), True

    def finish(self):
        if self.session:
            self.session.con.close()


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 1433
    folder = make_db()
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    try:
        with Server(("127.0.0.1", port), Handler) as srv:
            srv.serve_forever()
    except (KeyboardInterrupt, SystemExit):
        pass
    finally:
        shutil.rmtree(folder, ignore_errors=True)


if __name__ == "__main__":
    main()
