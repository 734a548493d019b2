#!/usr/bin/env python3
"""Stand-in for the vendor's user DB, reached over HTTP at the cert_url setting.

GET ?cdkey=K answers the web id stored for K, an empty body when K is stored without one, NONE
when K is not stored; GET ?cdkey=K&webid=W stores W for K. The store is the plain text file named
on the command line, one "serial<TAB>web id" a line. Usage: userdb_server.py STORE [PORT]"""
import http.server
import os
import sys
import urllib.parse

store = sys.argv[1]


def load():
    if not os.path.exists(store):
        return {}
    with open(store, encoding="utf-8") as f:
        return dict((line.rstrip("\n").split("\t") + [""])[:2] for line in f if line.strip())


class UserDb(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        query = urllib.parse.parse_qs(urllib.parse.urlparse(self.path).query, keep_blank_values=True)
        key = query.get("cdkey", [""])[0]
        keys = load()
        if "webid" in query:
            keys[key] = query["webid"][0]
            with open(store, "w", encoding="utf-8") as f:
                f.writelines("%s\t%s\n" % item for item in keys.items())
        body = keys.get(key, "NONE").encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[2]) if len(sys.argv) > 2 else 65511
http.server.ThreadingHTTPServer(("127.0.0.1", port), UserDb).serve_forever()
