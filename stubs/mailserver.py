# Stand-in for the site's outgoing mail server (smtp.gmail.com in production): an SMTP server on
# localhost:587 with STARTTLS and AUTH LOGIN that accepts any login and stores each message it
# receives as a file in the mail folder (new/). It hands on to Debian's python3-aiosmtpd:
#   python3 -m aiosmtpd -n -l localhost:587 --tlscert C --tlskey K -c mailserver.Handler MAILDIR
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult


class Handler(Mailbox):
    async def auth_LOGIN(self, server, args):
        await server.challenge_auth("Username:")
        await server.challenge_auth("Password:")
        return AuthResult(success=True, handled=False)
