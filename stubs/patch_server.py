#!/usr/bin/env python3
# Stand-in for the patch server (patches.example): serves the folder www/ beside this file on
# 127.0.0.1 at the port given on the command line, and answers proxy-style requests
# (GET http://patches.example/TGD/version.txt) by their path.
import functools
import http.server
import os
import sys
import time
import urllib.parse


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

    def copyfile(self, source, outputfile):
        # sent slowly, as over a slow link, so that the launcher's download progress shows
        for chunk in iter(lambda: source.read(64), b""):
            outputfile.write(chunk)
            time.sleep(0.2)


folder = os.path.join(os.path.dirname(os.path.abspath(__file__)), "www")
server = http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), functools.partial(Handler, directory=folder))
server.serve_forever()
