#!/usr/bin/env python3
"""STAND-IN for the licence server, for runs and tests on this machine only.

It listens on 127.0.0.1 at the port given (default 8080, the port of the default setting
`website`), prints the e-mail of each activation request and always refuses it with HTTP 403.
Usage: python3 stubs/licence_server.py [port]
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        email = parse_qs(url.query).get("email", [""])[0]
        print(email, flush=True)
        body = b"Activation refused.\n"
        self.send_response(403)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
