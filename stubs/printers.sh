#!/usr/bin/env bash
# Stand-in for the thermal ticket printers: starts CUPS and adds a cups-pdf queue for each
# printer name of the seed (COCINA80, CAJA80), so that every ticket lands as a PDF in
# $HOME/PDF (the Out line of /etc/cups/cups-pdf.conf), readable with pdftotext.
set -euo pipefail
# Label 2 ends each file name with its job number, so no print overwrites another.
sed -i 's/^#\?Label .*/Label 2/' /etc/cups/cups-pdf.conf
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 30); do lpstat -r 2>/dev/null | grep -q 'is running' && break; sleep 1; done
for p in COCINA80 CAJA80; do
    lpadmin -p "$p" -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd
done
lpstat -p
