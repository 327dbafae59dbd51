#!/bin/bash
# Stand-in for a real printer: a CUPS queue "PDF" (Debian's cups-pdf) that writes every job as a
# PDF file into the user's ~/PDF. Installs the packages where missing, starts cupsd where it is not
# running and makes PDF the default destination. Run as root.
set -e
if ! dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y cups printer-driver-cups-pdf
fi
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 50); do lpstat -r >/dev/null 2>&1 && break; sleep 0.2; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
