# Stand-in for the game's web server: an HTTP proxy on 127.0.0.1 that answers a GET or a POST for any URL
# with the file at that URL's path under a folder, 404 where there is none, and prints each POST's body.
# Usage: python3 stubs/webserver.py PORT FOLDER
import os, sys, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = os.path.join(sys.argv[2], urllib.parse.urlsplit(self.path).path.lstrip("/"))
        if not os.path.isfile(path):
            return self.send_error(404)
        with open(path, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        print("POST", self.path, self.rfile.read(int(self.headers.get("Content-Length", 0))).decode(), flush=True)
        self.do_GET()


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
