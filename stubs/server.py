#!/usr/bin/env python3
"""Stand-in for the maker's licence and update servers, which are not part of this repository.

Listens on 127.0.0.1:8765 (DeploymentSource in the Deck points there):
- POST /license/...  every licence request and claim is refused (HTTP 403); no licence is ever issued.
- GET /update.json   the update manifest, read from update.json beside this file.
- GET /<file>        files from this folder: the manifest names publish/CALNEDEX.RMC260DECK.Setup.exe,
                     which the README's Setup publish command writes there.
"""
import http.server, json, os

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler(http.server.SimpleHTTPRequestHandler):
    def __init__(self, *args, **kwargs):
        super().__init__(*args, directory=HERE, **kwargs)

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        body = json.dumps({"error": "refused"}).encode()
        self.send_response(403)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    http.server.ThreadingHTTPServer(("127.0.0.1", 8765), Handler).serve_forever()
