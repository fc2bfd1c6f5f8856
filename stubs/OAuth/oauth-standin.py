#!/usr/bin/python3
# Stand-in for the OAuth sign-in of mail accounts (Microsoft/Google token endpoint); it is a sign-in service, not rebuilt here.
# It answers POST <any path> (grant_type=client_credentials, client_id, client_secret, scope) with a fixed bearer token
# when client_id and client_secret match, so OAuthAnmeldung (setting "OAuthTokenAdresse") gets a token for SMTP XOAUTH2.
# Usage: /usr/bin/python3 stubs/OAuth/oauth-standin.py <port> <client_id> <client_secret> <token> [<expires_in>]
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

port, client_id, client_secret, token = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
expires_in = int(sys.argv[5]) if len(sys.argv) > 5 else 3600


class TokenEndpunkt(BaseHTTPRequestHandler):
    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())
        ok = form.get("client_id") == [client_id] and form.get("client_secret") == [client_secret]
        body = {"access_token": token, "token_type": "Bearer", "expires_in": expires_in} if ok else {"error": "invalid_client"}
        data = json.dumps(body).encode()
        self.send_response(200 if ok else 401)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", port), TokenEndpunkt).serve_forever()
