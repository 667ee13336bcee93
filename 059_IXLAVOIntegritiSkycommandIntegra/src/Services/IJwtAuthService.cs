/*
 * Issues auth and refresh tokens for a user. Given a token id, client info and expiry, it may
 * return a replacement refresh token.
 */
using System;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Models;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services
{
    public interface IJwtAuthService
    {
        string GenerateAuthToken(UserModelSlim user);

        string GenerateRefreshToken(UserModelSlim user, ClientInfo client);


        string RegenerateRefreshTokenIfNeeded(string tokenId, ClientInfo clientInfo, UserModelSlim userModel, DateTime tokenExp);
    }
}
