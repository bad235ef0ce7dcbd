#!/usr/bin/env python3
"""Stand-in for the image search site that Loader.GoogleURL names (there is no network here).

A small HTTP proxy-form server on a loopback port: the programs reach it through their proxy
setting. It searches a folder of image files for real and answers as that site's pages did:
  GET http://images.google.co.jp/images?q=WORDS&start=N  result page: the hit count after
                                                         '検索結果', ten dyn.img(...) entries
  GET http://images.google.co.jp/images?q=tbn:ID<URL>    the thumbnail (the image's bytes)
  GET <image URL>                                        the image's bytes
A file DIR/www.example.org/photos/cat.png is served as http://www.example.org/photos/cat.png,
with http://www.example.org/photos/ as its page. A hit is an image whose title (file name
without extension) holds every word of the query, case ignored.

Usage: python3 search_site.py PORT IMAGE_DIR
"""
import os
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, unquote, urlsplit

SEARCH_URL = "http://images.google.co.jp/images"
TYPES = {".png": "image/png", ".jpg": "image/jpeg", ".jpeg": "image/jpeg"}


def image_size(data):
    """Width and height read from a PNG or JPEG header, or (0, 0)."""
    if data[:8] == b"\x89PNG\r\n\x1a\n":
        return struct.unpack(">II", data[16:24])
    i = 2
    while data[:2] == b"\xff\xd8" and i + 9 < len(data):
        marker, length = data[i + 1], struct.unpack(">H", data[i + 2:i + 4])[0]
        if 0xC0 <= marker <= 0xCF and marker not in (0xC4, 0xC8, 0xCC):
            height, width = struct.unpack(">HH", data[i + 5:i + 9])
            return width, height
        i += 2 + length
    return 0, 0


def load_images(root):
    """Every image under root, keyed by its URL, in path order."""
    images = {}
    for folder, _, files in sorted(os.walk(root)):
        for name in sorted(files):
            ext = os.path.splitext(name)[1].lower()
            if ext not in TYPES:
                continue
            path = os.path.join(folder, name)
            rel = os.path.relpath(path, root).replace(os.sep, "/")
            url = "http://" + quote(rel)
            images[url] = path
    return images


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        base = "%s://%s%s" % (url.scheme, url.netloc, url.path)
        if base == SEARCH_URL:
            query = parse_qs(url.query).get("q", [""])[0]
            if query.startswith("tbn:"):
                index = query.find("http://")
                return self.send_image(query[index:] if index >= 0 else "")
            return self.send_results(query, int(parse_qs(url.query).get("start", ["0"])[0]))
        self.send_image(base)

    def send_image(self, url):
        path = self.server.images.get(quote(unquote(url), safe=":/"))
        if path is None:
            return self.send_error(404)
        with open(path, "rb") as f:
            data = f.read()
        self.send_body(TYPES[os.path.splitext(path)[1].lower()], data)

    def send_results(self, query, start):
        words = query.lower().split()
        hits = [url for url, path in self.server.images.items()
                if all(w in os.path.splitext(os.path.basename(path))[0].lower() for w in words)]
        entries = []
        for url in hits[start:start + 10]:
            path = self.server.images[url]
            with open(path, "rb") as f:
                data = f.read()
            width, height = image_size(data)
            title = os.path.splitext(os.path.basename(path))[0]
            ext = os.path.splitext(path)[1][1:].lower()
            meta = "%d x %d - %dk - %s" % (width, height, max(1, round(len(data) / 1024)), ext)
            fields = [url.rsplit("/", 1)[0] + "/", "", "%08x" % zlib.crc32(url.encode()), url,
                      str(width), str(height), title, "", "", meta]
            entries.append("dyn.img(%s);" % ",".join('"%s"' % f for f in fields))
        page = ("<html><head><meta charset=\"UTF-8\"></head><body>\n"
                "<p>検索結果 約 {:,} 件</p>\n<script>\n{}\n</script></body></html>\n"
                ).format(len(hits), "\n".join(entries))
        self.send_body("text/html; charset=UTF-8", page.encode("utf-8"))

    def send_body(self, content_type, data):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.images = load_images(sys.argv[2])
    print("serving %d images on 127.0.0.1:%s" % (len(server.images), sys.argv[1]), flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
