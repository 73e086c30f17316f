"""Stand-in for the toolbar rank servers and the Sogou result page, which can't be reached here.
Usage: python3 stubs/searchserver.py PORT DATAFILE. Serves on 127.0.0.1:PORT the requests that reach it
as a proxy (absolute URL in the request line); DATAFILE has lines SERVER SITE VALUE."""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

M = 0xFFFFFFFF


def mix(a, b, c):
    a = ((a - b - c) & M) ^ (c >> 13)
    b = ((b - c - a) & M) ^ ((a << 8) & M)
    c = ((c - a - b) & M) ^ (b >> 13)
    a = ((a - b - c) & M) ^ (c >> 12)
    b = ((b - c - a) & M) ^ ((a << 16) & M)
    c = ((c - a - b) & M) ^ (b >> 5)
    a = ((a - b - c) & M) ^ (c >> 3)
    b = ((b - c - a) & M) ^ ((a << 10) & M)
    c = ((c - a - b) & M) ^ (b >> 15)
    return a, b, c


def checksum(text):
    """The Jenkins hash of text as GooglePR's GoogleCH computes it: "6" and c in decimal."""
    k = [ord(ch) for ch in text]
    a, b, c = 0x9E3779B9, 0x9E3779B9, 0xE6359A60
    word = lambda i: sum(k[i + j] << (8 * j) for j in range(4) if i + j < len(k))
    while len(k) >= 12:
        a, b, c = mix((a + word(0)) & M, (b + word(4)) & M, (c + word(8)) & M)
        k = k[12:]
    c = (c + len(text)) & M
    tail = word(8) << 8 if len(k) > 8 else 0
    return "6%d" % mix((a + word(0)) & M, (b + word(4)) & M, (c + tail) & M)[2]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = {key: values[0] for key, values in parse_qs(url.query).items()}
        if url.path == "/search":
            site = query.get("q", "")
            if query.get("ch") != checksum(site):
                return self.answer(403, "text/plain", "")
            rank = DATA.get((url.hostname, site[len("info:"):]))
            self.answer(200, "text/plain", "Rank_1:%d:%s" % (len(rank), rank) if rank else "")
        elif url.path == "/web":
            rating = DATA.get((url.hostname, query.get("query")))
            found = "<p>%s -&nbsp;搜狗评级:%s/100&nbsp;-</p>" % (query["query"], rating) if rating else "<p>no rating</p>"
            self.answer(200, "text/html; charset=utf-8",
                        '<html><head><meta charset="utf-8"></head><body>%s</body></html>' % found)
        else:
            self.answer(404, "text/plain", "")

    def answer(self, status, kind, text):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


with open(sys.argv[2], encoding="utf-8") as data:
    DATA = {(server, site): value for server, site, value in (line.split() for line in data if line.strip())}
ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
