#!/usr/bin/python3
# Stand-in for the SMTP server the mail code sends through: Debian's python3-aiosmtpd on
# 127.0.0.1, plain text (no STARTTLS offered, so MailKit's SecureSocketOptions.Auto stays
# unencrypted), AUTH PLAIN/LOGIN advertised and any user and password accepted. Each message is
# kept as DIR/mail/<n>.eml; services.py lists them at GET /test/mail.
# Usage (system python, where apt put aiosmtpd): /usr/bin/python3 smtp.py --port 2525 --data DIR
import argparse
import os
import threading
import time

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult


class KeepMail:
    def __init__(self, folder):
        self.folder = folder

    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(self.folder, "%d.eml" % time.time_ns())
        with open(name + ".tmp", "wb") as f:
            f.write(envelope.original_content or envelope.content)
        os.replace(name + ".tmp", name)
        return "250 OK"


def accept_any(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=True)


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=2525)
    parser.add_argument("--data", required=True)
    args = parser.parse_args()
    folder = os.path.join(args.data, "mail")
    os.makedirs(folder, exist_ok=True)
    controller = Controller(KeepMail(folder), hostname="127.0.0.1", port=args.port,
                            authenticator=accept_any, auth_require_tls=False)
    controller.start()
    threading.Event().wait()


if __name__ == "__main__":
    main()
