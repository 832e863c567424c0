# Stand-in for the mail server: an SMTP sink that keeps each received mail as a file in $STUB_MAIL_DIR.
"""Usage: python3 mailsink.py [port]   (listens on 127.0.0.1, default port 2525)

Each mail is written as <time>-<n>.eml: X-Envelope-From / X-Envelope-To lines, then the message
as received (dot-stuffing removed).
"""
import itertools
import os
import signal
import socketserver
import sys
import tempfile
import time

MAIL_DIR = os.environ.get("STUB_MAIL_DIR") or os.path.join(tempfile.gettempdir(), "galnofen-mail")
counter = itertools.count(1)


class Handler(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode("ascii"))
        self.wfile.flush()

    def read_line(self):
        line = self.rfile.readline()
        return None if not line else line.rstrip(b"\r\n")

    def handle(self):
        try:
            self.serve()
        except OSError:
            pass   # the client went away (run.sh's port probe connects and closes at once)

    def serve(self):
        sender, rcpts = None, []
        self.reply("220 localhost mail stand-in ready")
        while True:
            line = self.read_line()
            if line is None:
                return
            text = line.decode("utf-8", "replace")
            verb = text[:4].upper()
            if verb == "EHLO":
                self.reply("250-localhost")
                self.reply("250 8BITMIME")
            elif verb == "HELO":
                self.reply("250 localhost")
            elif verb == "MAIL":
                sender, rcpts = text.split(":", 1)[1].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                rcpts.append(text.split(":", 1)[1].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                if sender is None or not rcpts:
                    self.reply("503 need MAIL and RCPT first")
                    continue
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                body = []
                while True:
                    line = self.read_line()
                    if line is None:
                        return
                    if line == b".":
                        break
                    body.append(line[1:] if line.startswith(b"..") else line)
                self.save(sender, rcpts, body)
                sender, rcpts = None, []
                self.reply("250 OK queued")
            elif verb == "RSET":
                sender, rcpts = None, []
                self.reply("250 OK")
            elif verb == "NOOP":
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 command not implemented")

    def save(self, sender, rcpts, body):
        os.makedirs(MAIL_DIR, exist_ok=True)
        name = "%s-%d.eml" % (time.strftime("%Y%m%d%H%M%S"), next(counter))
        head = [b"X-Envelope-From: " + sender.encode()] + [b"X-Envelope-To: " + r.encode() for r in rcpts]
        tmp = os.path.join(MAIL_DIR, "." + name)
        with open(tmp, "wb") as f:
            f.write(b"\r\n".join(head + body) + b"\r\n")
        os.rename(tmp, os.path.join(MAIL_DIR, name))


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


def main():
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 2525
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    try:
        with Server(("127.0.0.1", port), Handler) as srv:
            srv.serve_forever()
    except (KeyboardInterrupt, SystemExit):
        pass


if __name__ == "__main__":
    main()
