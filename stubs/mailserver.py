# Stand-in for the mail server that fErrorHandler sends bug reports to: SMTP on localhost with
# STARTTLS and AUTH (Debian's python3-aiosmtpd); each message received is saved as a file.
# Usage: /usr/bin/python3 mailserver.py PORT CERT KEY FOLDER
import os, ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

port, cert, key, folder = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]


class SaveMessages:
    async def handle_DATA(self, server, session, envelope):
        name = os.path.join(folder, "%d-%s.eml" % (time.time() * 1000, envelope.mail_from))
        with open(name, "wb") as message:
            message.write(envelope.original_content)
        return "250 Message accepted for delivery"


def authenticate(server, session, envelope, mechanism, auth_data):
    # Any named account is let in: there is no mailbox store behind this stand-in.
    return AuthResult(success=bool(getattr(auth_data, "login", None)), handled=False)


context = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
context.set_ciphers("DEFAULT:@SECLEVEL=0")  # Mono's SmtpClient speaks only TLS 1.0
context.minimum_version = ssl.TLSVersion.TLSv1
context.load_cert_chain(cert, key)
os.makedirs(folder, exist_ok=True)
controller = Controller(SaveMessages(), hostname="127.0.0.1", port=port, tls_context=context,
                        require_starttls=True, authenticator=authenticate, auth_require_tls=True)
controller.start()
print("mail stand-in listening on localhost:%d" % port, flush=True)
while True:
    time.sleep(3600)
