#!/usr/bin/env python3
"""Stand-in for the vendor's licence server: listens on 127.0.0.1:65510 and refuses every
registration (it greets with a refusal and closes)."""
import socketserver


class Refuse(socketserver.BaseRequestHandler):
    def handle(self):
        self.request.sendall(b"0000REFUSE\0\0")
        print("refused a registration from %s" % self.client_address[0], flush=True)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer(("127.0.0.1", 65510), Refuse).serve_forever()
