#!/usr/bin/env bash
# Stand-in for a real printer: installs Debian's CUPS with the cups-pdf driver, starts cupsd and
# adds a printer "PDF" that writes each job as a PDF file (into ~/PDF of the printing user, or
# /var/spool/cups-pdf/ANONYMOUS), and makes it the default printer. Run as root.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
if [ ! -x /usr/lib/cups/backend/cups-pdf ]; then
	apt-get update -qq
	apt-get install -y -qq --no-install-recommends cups printer-driver-cups-pdf >/dev/null
fi
running() { lpstat -r 2>/dev/null | grep -q "is running"; }
if ! running; then
	cupsd
	for i in $(seq 50); do running && break; sleep 0.2; done
fi
lpadmin -p PDF -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
cupsenable PDF
cupsaccept PDF
lpadmin -d PDF
lpstat -p PDF -d
