"""Stand-in for the maker's licence server, which can't be had here: it binds 127.0.0.1 on the
port given as its argument, reads each licence check posted to it and always refuses it with
HTTP 403 and a JSON message naming the product. It never hands out a lease.

    python3 stubs/licence_server.py 8765
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Refuser(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            product = json.loads(body).get("product") or "the product"
        except ValueError:
            product = "the product"
        answer = json.dumps({"message": f"No licence is granted for {product}."}).encode()
        self.send_response(403)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Refuser).serve_forever()
