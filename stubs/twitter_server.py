#!/usr/bin/env python3
"""Stand-in for Twitter's API, as stubs/CoreTweet.cs calls it, and for the author's update server
(GET /api/vaniitweethelper/update.json gives stubs/update.json).
`python3 stubs/twitter_server.py PORT` serves on 127.0.0.1:PORT; its state is in memory."""
import base64, datetime, html, itertools, json, os, re, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, unquote, urlsplit

PORT = int(sys.argv[1])
pending = {}  # request token -> {"name": screen name, "pin": PIN} once authorized
users = {}  # access token -> screen name
media = {}  # media id -> bytes
statuses = []
ids = itertools.count(1)


class Handler(BaseHTTPRequestHandler):
    def answer(self, code, body, kind="application/json"):
        data = (body if isinstance(body, str) else json.dumps(body)).encode()
        self.send_response(code)
        self.send_header("Content-Type", kind + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def refuse(self, code, message):
        self.answer(code, {"errors": [{"message": message}]})

    def do_GET(self):
        self.route({})

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        self.route({k: v[0] for k, v in parse_qs(body).items()})

    def route(self, form):
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query).items()}
        found = re.search(r'oauth_token="([^"]*)"', self.headers.get("Authorization", ""))
        token = found and unquote(found.group(1))
        if url.path == "/api/vaniitweethelper/update.json":
            with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "update.json"), encoding="utf-8") as f:
                return self.answer(200, f.read())
        if url.path == "/oauth/request_token":
            request_token = secrets.token_hex(8)
            pending[request_token] = {}
            print(f"Authorize: http://127.0.0.1:{PORT}/oauth/authorize?oauth_token={request_token}", flush=True)
            return self.answer(200, {"oauth_token": request_token, "oauth_token_secret": secrets.token_hex(8)})
        if url.path == "/oauth/authorize":
            request = pending.get(query.get("oauth_token"))
            if request is None:
                return self.answer(404, "Unknown request token.", "text/plain")
            if not query.get("screen_name"):
                return self.answer(200, '<form>Screen name: <input name="screen_name"><input type="hidden" name="oauth_token" value="%s"> <input type="submit" value="Authorize app"></form>' % html.escape(query["oauth_token"]), "text/html")
            request.update(name=query["screen_name"], pin="%07d" % secrets.randbelow(10 ** 7))
            return self.answer(200, "<p>PIN: <b>%s</b></p>" % request["pin"], "text/html")
        if url.path == "/oauth/access_token":
            request = pending.get(token)
            if not request or request["pin"] != form.get("oauth_verifier"):
                return self.refuse(401, "Invalid request token or PIN.")
            del pending[token]
            access_token = secrets.token_hex(16)
            users[access_token] = request["name"]
            return self.answer(200, {"oauth_token": access_token, "oauth_token_secret": secrets.token_hex(16), "screen_name": request["name"]})
        if url.path == "/oauth2/token":
            return self.answer(200, {"token_type": "bearer", "access_token": secrets.token_hex(16)})
        user = users.get(token)
        if user is None:
            return self.refuse(401, "Invalid or expired token.")
        if url.path == "/1.1/account/verify_credentials.json":
            return self.answer(200, {"screen_name": user})
        if url.path == "/1.1/media/upload.json":
            media_id = next(ids)
            media[media_id] = base64.b64decode(form["media_data"])
            return self.answer(200, {"media_id": media_id})
        if url.path == "/1.1/statuses/update.json":
            media_ids = [int(i) for i in form.get("media_ids", "").split(",") if i]
            if any(i not in media for i in media_ids):
                return self.refuse(400, "Invalid media id.")
            status = {"id": next(ids), "text": form.get("status", ""), "user": {"screen_name": user}, "media_ids": media_ids,
                      "created_at": datetime.datetime.now(datetime.timezone.utc).isoformat()}
            statuses.append(status)
            return self.answer(200, status)
        if url.path == "/1.1/statuses/home_timeline.json":
            return self.answer(200, statuses[::-1])
        if url.path == "/1.1/statuses/mentions_timeline.json":
            return self.answer(200, [s for s in statuses[::-1] if "@" + user in s["text"]])
        self.refuse(404, "Sorry, that page does not exist.")


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
