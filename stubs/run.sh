# Sourced by test.sh and start.sh: installs what is missing from Debian's packages, starts Xvfb when
# there is no DISPLAY and the stand-ins of stubs/ whose port is free, and stops what it started, by
# process id, when the calling script exits.
STUBS_DIR=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
STARTED_PIDS=""

need=""
command -v mono >/dev/null 2>&1 || need="$need mono-complete"
command -v Xvfb >/dev/null 2>&1 || need="$need xvfb xauth"
command -v nginx >/dev/null 2>&1 || [ -x /usr/sbin/nginx ] || need="$need nginx-light"
command -v python3 >/dev/null 2>&1 || need="$need python3"
# the windows are Chinese: a CJK font, or every label shows boxes
dpkg -s fonts-wqy-microhei >/dev/null 2>&1 || need="$need fonts-wqy-microhei"
# the programs run as LANG=zh_CN.UTF-8; without that locale Mono's default encoding is ASCII
command -v locale-gen >/dev/null 2>&1 || need="$need locales"
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
if ! locale -a 2>/dev/null | grep -qi '^zh_CN\.utf-\?8$'; then
  sed -i 's/^# *\(zh_CN\.UTF-8 UTF-8\)/\1/' /etc/locale.gen
  grep -q '^zh_CN\.UTF-8 UTF-8' /etc/locale.gen || echo 'zh_CN.UTF-8 UTF-8' >> /etc/locale.gen
  locale-gen >/dev/null
fi

stop_started() {
  for p in $STARTED_PIDS; do kill "$p" 2>/dev/null || true; done
  for p in $STARTED_PIDS; do wait "$p" 2>/dev/null || true; done
  [ -z "${STUB_RUN_DIR:-}" ] || rm -rf "$STUB_RUN_DIR"
}
trap stop_started EXIT

# port_free PORT: nothing listens on 127.0.0.1:PORT yet
port_free() { ! (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

# start_bg PORT CMD...: starts CMD in the background when PORT is free and waits for it to listen
start_bg() {
  local port=$1; shift
  port_free "$port" || return 0
  "$@" &
  STARTED_PIDS="$STARTED_PIDS $!"
  for _ in $(seq 1 100); do port_free "$port" || return 0; sleep 0.1; done
  echo "stand-in on port $port did not start: $*" >&2
  return 1
}

if [ -z "${DISPLAY:-}" ]; then
  n=99
  while [ -e "/tmp/.X$n-lock" ]; do n=$((n + 1)); done
  Xvfb ":$n" -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
  STARTED_PIDS="$STARTED_PIDS $!"
  export DISPLAY=":$n"
  for _ in $(seq 1 50); do [ -e "/tmp/.X11-unix/X$n" ] && break; sleep 0.1; done
fi

export MONO_IOMAP=all
# the main window's ? button starts IEXPLORE.EXE: the stand-in in stubs/browser prints the address instead
export PATH="$STUBS_DIR/browser:$PATH"

# DBHelper reaches the database as dbserver.example and takes its first address: map it, IPv4 only
grep -q '^[^#]*[[:space:]]dbserver\.example\([[:space:]]\|$\)' /etc/hosts || echo "127.0.0.1 dbserver.example" >> /etc/hosts

# under `dotnet test` Application.StartupPath is the .NET Framework test host's folder: the tests find
# sct.dbs there, as the program finds it next to its exe
if command -v dotnet >/dev/null 2>&1; then
  for d in "$(dirname "$(readlink -f "$(command -v dotnet)")")"/sdk/*/TestHostNetFramework; do
    [ -d "$d" ] || continue
    cmp -s "$STUBS_DIR/../GALNOFEN/sct.dbs" "$d/sct.dbs" || cp "$STUBS_DIR/../GALNOFEN/sct.dbs" "$d/sct.dbs"
  done
fi

export STUB_MAIL_DIR="${STUB_MAIL_DIR:-${TMPDIR:-/tmp}/galnofen-mail}"
mkdir -p "$STUB_MAIL_DIR"

# the stand-ins: database (TDS on sqlite3), mail sink, and nginx serving stubs/www (made here) from a temp prefix
start_bg 1433 python3 "$STUBS_DIR/dbserver/server.py" 1433
start_bg 2525 python3 "$STUBS_DIR/mailsink.py" 2525
if port_free 8080; then
  python3 "$STUBS_DIR/make_www.py"
  STUB_RUN_DIR=$(mktemp -d "${TMPDIR:-/tmp}/galnofen-web.XXXXXX")
  mkdir -p "$STUB_RUN_DIR/temp"
  ln -s "$STUBS_DIR/www" "$STUB_RUN_DIR/www"
  start_bg 8080 "$(command -v nginx || echo /usr/sbin/nginx)" -p "$STUB_RUN_DIR/" -c "$STUBS_DIR/nginx.conf" \
    -e "$STUB_RUN_DIR/error.log" -g 'daemon off;'
fi
