#!/usr/bin/env python3
"""Stand-in for the Zalo OpenAPI, OAuth and ZNS business API, for this machine only.

Serves on 127.0.0.1 the calls the program makes, with OA apps, tokens, authorization codes and
templates read from data.json beside it. The tokens it issues or retires and the codes it takes
are kept in STATE_FILE when one is given: read at start, written at each change.
  GET  /v2.0/oa/getoa                   OA info for the access_token header
  POST /v4/oa/access_token              refresh_token and authorization_code grants
  GET  /template/all, /template/info/v2, /template/sample-data
  POST /message/template                one ZNS message
  GET  /update.xml                      the update feed of the AutoUpdater stand-in
Every GET answers with a Date header. Usage: zalo_api.py PORT [STATE_FILE]
"""
import base64, hashlib, json, os, re, secrets, sys, threading, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

HERE = os.path.dirname(os.path.abspath(__file__))
LOCK = threading.Lock()
APPS = []          # the data file's apps
ACCESS = {}        # access token -> (app, expiry)
REFRESH = {}       # refresh token -> (app, expiry)
CODES = {}         # authorization code -> (app, code challenge)
STATE = {"issued": [], "retired": [], "used_codes": []}   # kept in STATE_FILE
STATE_FILE = None


def load(path, state_file):
    global STATE_FILE
    now = time.time()
    with open(path, encoding="utf-8") as f:
        data = json.load(f)
    for app in data["apps"]:
        APPS.append(app)
        for t in app.get("access_tokens", []):
            ACCESS[t["token"]] = (app, now + t["expires_in"])
        for t in app.get("refresh_tokens", []):
            REFRESH[t["token"]] = (app, now + t["expires_in"])
        for c in app.get("codes", []):
            CODES[c["code"]] = (app, c["code_challenge"])
    STATE_FILE = state_file
    if state_file and os.path.exists(state_file):
        with open(state_file, encoding="utf-8") as f:
            STATE.update(json.load(f))
    apps = {app["app_id"]: app for app in APPS}
    for t in STATE["issued"]:
        (ACCESS if t["kind"] == "access" else REFRESH)[t["token"]] = (apps[t["app_id"]], t["expiry"])
    for token in STATE["retired"]:
        REFRESH.pop(token, None)
    for code in STATE["used_codes"]:
        CODES.pop(code, None)


def app_of(token):
    """The app owning a live access token, or an error message."""
    entry = ACCESS.get(token or "")
    if entry is None:
        return None, "Access token is invalid"
    if entry[1] < time.time():
        return None, "Access token has expired"
    return entry[0], None


def issue_tokens(app):
    access, refresh = "AT-" + secrets.token_hex(12), "RT-" + secrets.token_hex(12)
    ACCESS[access] = (app, time.time() + app.get("access_token_lifetime", 90000))
    REFRESH[refresh] = (app, time.time() + 90 * 86400)
    for kind, token, table in (("access", access, ACCESS), ("refresh", refresh, REFRESH)):
        STATE["issued"].append({"kind": kind, "token": token, "app_id": app["app_id"], "expiry": table[token][1]})
    if STATE_FILE:
        with open(STATE_FILE + ".new", "w", encoding="utf-8") as f:
            json.dump(STATE, f)
        os.replace(STATE_FILE + ".new", STATE_FILE)
    return {"access_token": access, "refresh_token": refresh,
            "expires_in": str(app.get("access_token_lifetime", 90000))}


def template_of(app, template_id):
    return next((t for t in app["templates"] if str(t["templateId"]) == str(template_id)), None)


def check_param(rule, value):
    """The fault of one template_data value against its parameter's rule, or None."""
    text = "" if value is None else str(value)
    if not text.strip():
        return "is required" if rule.get("require", True) else None
    if len(text) > rule.get("maxLength", 10**6) or len(text) < rule.get("minLength", 0):
        return "has an invalid length"
    if rule.get("type") == "NUMBER" and not re.fullmatch(r"\d+", text):
        return "is not a number"
    if rule.get("type") == "DATE" and not re.fullmatch(r"(\d{2}:\d{2}:\d{2} )?\d{2}/\d{2}/\d{4}", text):
        return "is not a date"
    return None


class Handler(BaseHTTPRequestHandler):
    def answer(self, body, status=200, kind="application/json"):
        data = body.encode("utf-8") if isinstance(body, str) else json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind + "; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, fmt, *args):
        print("%s %s" % (self.address_string(), fmt % args), flush=True)

    def token(self, query):
        return self.headers.get("access_token") or query.get("access_token", [""])[0]

    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        path = url.path.rstrip("/")
        with LOCK:
            if path == "/update.xml":
                with open(os.path.join(HERE, "update.xml"), encoding="utf-8") as f:
                    return self.answer(f.read(), kind="text/xml")
            if path == "":
                return self.answer({"error": 0, "message": "Zalo API stand-in"})
            app, fault = app_of(self.token(query))
            if path == "/v2.0/oa/getoa":
                if app is None:
                    return self.answer({"error": -216, "message": fault})
                return self.answer({"error": 0, "message": "Success", "data": app["oa"]})
            if path.startswith("/template/") and app is None:
                return self.answer({"error": -124, "message": "Access token invalid"})
            if path == "/template/all":
                offset = int(query.get("offset", ["0"])[0])
                limit = int(query.get("limit", ["100"])[0])
                status = query.get("status", [""])[0]
                wanted = {"1": "ENABLE", "2": "PENDING_REVIEW", "3": "REJECT", "4": "DISABLE"}.get(status)
                found = [t for t in app["templates"] if wanted is None or t["status"] == wanted]
                page = [{k: t[k] for k in ("templateId", "templateName", "createdTime", "status")}
                        for t in found[offset:offset + limit]]
                return self.answer({"error": 0, "message": "Success", "data": page, "metadata": {"total": len(found)}})
            if path in ("/template/info/v2", "/template/sample-data"):
                template = template_of(app, query.get("template_id", [""])[0])
                if template is None:
                    return self.answer({"error": -1131, "message": "Template not found"})
                if path.endswith("sample-data"):
                    return self.answer({"error": 0, "message": "Success", "data": template["sampleData"]})
                info = {k: v for k, v in template.items() if k != "sampleData"}
                return self.answer({"error": 0, "message": "Success", "data": info})
        self.answer({"error": 404, "message": "Not found"}, status=404)

    def do_POST(self):
        url = urlparse(self.path)
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8")
        with LOCK:
            if url.path == "/v4/oa/access_token":
                return self.answer(self.access_token(parse_qs(body)))
            if url.path == "/message/template":
                return self.answer(self.send_message(parse_qs(url.query), body))
        self.answer({"error": 404, "message": "Not found"}, status=404)

    def access_token(self, form):
        value = lambda k: form.get(k, [""])[0]
        app = next((a for a in APPS if a["app_id"] == value("app_id")), None)
        if app is None or app["secret_key"] != self.headers.get("secret_key"):
            return {"error": -14002, "error_description": "Invalid refresh token"}
        if value("grant_type") == "refresh_token":
            entry = REFRESH.get(value("refresh_token"))
            if entry is None or entry[0] is not app:
                return {"error": -14014, "error_description": "Invalid refresh token"}
            if entry[1] < time.time():
                return {"error": -14020, "error_description": "Refresh token expired"}
            del REFRESH[value("refresh_token")]
            STATE["retired"].append(value("refresh_token"))
            return issue_tokens(app)
        if value("grant_type") == "authorization_code":
            entry = CODES.get(value("code"))
            digest = hashlib.sha256(value("code_verifier").encode("ascii")).digest()
            challenge = base64.urlsafe_b64encode(digest).decode("ascii").rstrip("=")
            if entry is None or entry[0] is not app or entry[1] != challenge:
                return {"error": -14014, "error_description": "Invalid refresh token"}
            del CODES[value("code")]
            STATE["used_codes"].append(value("code"))
            return issue_tokens(app)
        return {"error": -14001, "error_description": "Invalid grant_type"}

    def send_message(self, query, body):
        app, fault = app_of(self.token(query))
        if app is None:
            return {"error": -124, "message": "Access token invalid"}
        try:
            request = json.loads(body)
        except ValueError:
            return {"error": -1100, "message": "Body is not valid JSON"}
        template = template_of(app, request.get("template_id"))
        if template is None:
            return {"error": -1131, "message": "Template not found"}
        if template["status"] != "ENABLE":
            return {"error": -1132, "message": "ZNS template not approved."}
        if not re.fullmatch(r"84\d{9,10}", str(request.get("phone", ""))):
            return {"error": -108, "message": "Phone number is invalid"}
        data = request.get("template_data") or {}
        for rule in template["listParams"]:
            problem = check_param(rule, data.get(rule["name"]))
            if problem:
                return {"error": -1139, "message": "Template data %s %s" % (rule["name"], problem)}
        for name in data:
            if name not in [r["name"] for r in template["listParams"]]:
                return {"error": -1139, "message": "Template data %s is not in the template" % name}
        return {"error": 0, "message": "Success",
                "data": {"msg_id": secrets.token_hex(16), "sent_time": str(int(time.time() * 1000))}}


if __name__ == "__main__":
    load(os.path.join(HERE, "data.json"), sys.argv[2] if len(sys.argv) > 2 else None)
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print("Zalo API stand-in on http://127.0.0.1:%s" % sys.argv[1], flush=True)
    server.serve_forever()
