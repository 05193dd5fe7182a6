# Sourced by test.sh and start.sh: installs what is missing (Debian), starts MariaDB, gives its
# root the password the program connects with, loads the schema, puts the stand-in font
# ARIALUNI.TTF (a copy of Debian's DejaVu Sans) where the PDF exports look, and starts Xvfb
# where no display is set.
set -e
cd "$(dirname "${BASH_SOURCE[0]}")/.."
missing=""
for p in mono-complete mariadb-server xvfb fonts-dejavu-core poppler-utils; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
command -v dotnet >/dev/null || { echo "the .NET SDK (dotnet) is needed to build" >&2; exit 1; }
mysqladmin ping >/dev/null 2>&1 || service mariadb start >/dev/null
mysql -uroot < db/rvadmin.sql
mysql -uroot -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('YOUR_DB_PASSWORD')"
mkdir -p ~/.fonts
cp /usr/share/fonts/truetype/dejavu/DejaVuSans.ttf ~/.fonts/ARIALUNI.TTF
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    pgrep -f "Xvfb $DISPLAY" >/dev/null || { Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi
export MONO_IOMAP=all
