-- Ger base (GerContext): plain MariaDB DDL, one CREATE TABLE per table the context maps.

CREATE TABLE `DuvidasFrequentes` (
  `idDuvidasFrequentes` int NOT NULL AUTO_INCREMENT,
  `titulo` varchar(200) NULL,
  `descricao` longtext NULL,
  `info1` longtext NULL,
  `info2` longtext NULL,
  `inativa` tinyint(1) NOT NULL,
  `adm` tinyint(1) NOT NULL,
  `cliente` tinyint(1) NOT NULL,
  PRIMARY KEY (`idDuvidasFrequentes`)
);

CREATE TABLE `EmailsEnviados` (
  `idEmailsEnviados` int NOT NULL AUTO_INCREMENT,
  `tipo` varchar(200) NULL,
  `assunto` longtext NULL,
  `mensagem` longtext NULL,
  `para` varchar(200) NULL,
  `de` varchar(200) NULL,
  `dataEnvio` datetime NULL,
  PRIMARY KEY (`idEmailsEnviados`)
);

CREATE TABLE `EsquemasCores` (
  `idEsquemasCores` int NOT NULL AUTO_INCREMENT,
  `nome` varchar(200) NULL,
  `cor` varchar(50) NULL,
  `corFonte` varchar(50) NULL,
  `corFundo` varchar(50) NULL,
  `nomeFonte` varchar(200) NULL,
  `corFonteMenu` varchar(50) NULL,
  `corFundoMenu` varchar(50) NULL,
  `corSite` varchar(50) NULL,
  PRIMARY KEY (`idEsquemasCores`)
);

CREATE TABLE `HotClientes` (
  `idHotClientes` int NOT NULL AUTO_INCREMENT,
  `dataCad` datetime NOT NULL,
  `nome` longtext NULL,
  `email` longtext NULL,
  `ocupacao` longtext NULL,
  `emailCad` tinyint(1) NULL,
  `emailAviso1` tinyint(1) NULL,
  `emailAviso2` tinyint(1) NULL,
  `emailAviso3` tinyint(1) NULL,
  `emailAviso4` tinyint(1) NULL,
  `info1` longtext NULL,
  `info2` longtext NULL,
  `info3` longtext NULL,
  `info4` longtext NULL,
  PRIMARY KEY (`idHotClientes`)
);

CREATE TABLE `LoginWeb` (
  `idLoginWeb` int NOT NULL AUTO_INCREMENT,
  `codigo` varchar(200) NULL,
  `token` varchar(200) NULL,
  `ok` tinyint(1) NOT NULL,
  `dataLogin` datetime NULL,
  PRIMARY KEY (`idLoginWeb`)
);

CREATE TABLE `Paises` (
  `codigoPais` varchar(5) NOT NULL,
  `nome` varchar(60) NULL,
  PRIMARY KEY (`codigoPais`)
);

CREATE TABLE `Planos` (
  `idPlanos` int NOT NULL AUTO_INCREMENT,
  `descricao` varchar(200) NOT NULL,
  `precoIos` decimal(19,4) NOT NULL,
  `precoAndroid` decimal(19,4) NOT NULL,
  `precoPagSeguro` decimal(19,4) NOT NULL,
  `precoGenerico` decimal(19,4) NOT NULL,
  `idProdIos` varchar(200) NULL,
  `idProdAndroid` varchar(200) NULL,
  `idProdPagSeguro` varchar(200) NULL,
  `idProdGenerico` varchar(200) NULL,
  `lojaIos` tinyint(1) NOT NULL,
  `lojaAndroid` tinyint(1) NOT NULL,
  `lojaPagSeguro` tinyint(1) NOT NULL,
  `lojaGenerico` tinyint(1) NOT NULL,
  `inativa` tinyint(1) NOT NULL,
  `info1` varchar(200) NULL,
  `info2` varchar(200) NULL,
  `info3` varchar(200) NULL,
  `info4` varchar(200) NULL,
  `produto` tinyint(1) NOT NULL,
  `espaco` decimal(30,10) NULL,
  PRIMARY KEY (`idPlanos`)
);

CREATE TABLE `PlanosAnunciantes` (
  `idPlanosAnunciantes` int NOT NULL AUTO_INCREMENT,
  `descricao` varchar(200) NOT NULL,
  `detalhamento` varchar(200) NULL,
  `valor` decimal(19,4) NOT NULL,
  `qtdProdutos` int NOT NULL,
  `diasValidade` int NOT NULL,
  `codigoPagSeguro` varchar(60) NULL,
  `descricaoPagSeguro` varchar(200) NULL,
  `quantPagSeguro` int NOT NULL DEFAULT 1,
  `ativo` tinyint(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`idPlanosAnunciantes`)
);

CREATE TABLE `TipoAnunciantes` (
  `idTipoAnunciantes` int NOT NULL AUTO_INCREMENT,
  `descricao` varchar(200) NOT NULL,
  `inativo` tinyint(1) NOT NULL,
  PRIMARY KEY (`idTipoAnunciantes`)
);

CREATE TABLE `TipoProduto` (
  `idTipoProduto` int NOT NULL AUTO_INCREMENT,
  `descricao` varchar(200) NULL,
  `inativo` tinyint(1) NOT NULL,
  PRIMARY KEY (`idTipoProduto`)
);

CREATE TABLE `UF` (
  `codigoUF` varchar(2) NOT NULL,
  `nome` varchar(60) NULL,
  `codigoPais` varchar(5) NULL,
  `codigo` varchar(5) NULL,
  `fcp` decimal(20,10) NULL,
  `aliquotaInterna` decimal(20,10) NULL,
  `aliquotaInterestadual` decimal(20,10) NULL,
  PRIMARY KEY (`codigoUF`)
);

CREATE TABLE `Anunciantes` (
  `idAnunciantes` int NOT NULL AUTO_INCREMENT,
  `nome` varchar(200) NULL,
  `descricao` longtext NULL,
  `dataCad` datetime NULL,
  `inativo` tinyint(1) NOT NULL,
  `classificacao` int NULL,
  `idTipoAnunciantes` int NULL,
  `visu` int NULL,
  `prioridade` int NOT NULL,
  `site` varchar(200) NULL,
  `telefone` varchar(200) NULL,
  `email` varchar(200) NOT NULL,
  `instagram` varchar(200) NULL,
  `facebook` varchar(200) NULL,
  `logradouro` varchar(60) NULL,
  `complemento` varchar(60) NULL,
  `numero` varchar(60) NULL,
  `bairro` varchar(60) NULL,
  `codigoMunicipio` varchar(7) NULL,
  `cep` varchar(50) NULL,
  `senhaAcesso` varchar(50) NULL,
  `aprovado` tinyint(1) NULL DEFAULT 0,
  `dataAprovado` datetime NULL,
  `adm` tinyint(1) NOT NULL,
  `idu` varchar(50) NULL,
  `cliApp` tinyint(1) NOT NULL DEFAULT 1,
  `admApp` tinyint(1) NOT NULL DEFAULT 1,
  `click1` int NULL,
  `click2` int NULL,
  `doc` varchar(50) NULL,
  `ie` varchar(50) NULL,
  `gerencia` tinyint(1) NOT NULL,
  PRIMARY KEY (`idAnunciantes`)
);

CREATE TABLE `Municipios` (
  `codigoMunicipio` varchar(7) NOT NULL,
  `nome` varchar(60) NULL,
  `codigoUF` varchar(2) NULL,
  PRIMARY KEY (`codigoMunicipio`)
);

CREATE TABLE `Carrinhos` (
  `idCarrinhos` int NOT NULL AUTO_INCREMENT,
  `dataCarrinho` datetime NULL,
  `dataFinalizado` datetime NULL,
  `finalizado` tinyint(1) NOT NULL,
  `totItens` decimal(20,10) NULL,
  `total` decimal(19,4) NULL,
  `desconto` decimal(19,4) NULL,
  `idAnunciantes` int NULL,
  `nome` varchar(200) NULL,
  `telefone` varchar(200) NULL,
  `email` varchar(200) NULL,
  `info1` varchar(200) NULL,
  `info2` varchar(200) NULL,
  `integraSiNet` tinyint(1) NOT NULL,
  `idu` varchar(50) NULL,
  `numero` varchar(50) NULL,
  `inativo` tinyint(1) NOT NULL,
  `tokenCliente` varchar(300) NULL,
  PRIMARY KEY (`idCarrinhos`)
);

CREATE TABLE `PlanosAnunciantesHist` (
  `idPlanosAnunciantesHist` int NOT NULL AUTO_INCREMENT,
  `idAnunciantes` int NOT NULL,
  `idPlanosAnunciantes` int NOT NULL,
  `valor` decimal(19,4) NOT NULL,
  `qtdProdutos` int NOT NULL,
  `diasValidade` int NOT NULL,
  `codigoPagSeguro` varchar(60) NULL,
  `descricaoPagSeguro` varchar(200) NULL,
  `quantPagSeguro` int NOT NULL DEFAULT 1,
  `pago` tinyint(1) NOT NULL,
  `dataPago` datetime NULL,
  `dataTransacao` datetime NULL,
  `info1` varchar(200) NULL,
  `info2` varchar(200) NULL,
  `info3` varchar(200) NULL,
  `id` varchar(200) NULL,
  `notaEmitida` tinyint(1) NOT NULL,
  PRIMARY KEY (`idPlanosAnunciantesHist`)
);

CREATE TABLE `Produtos` (
  `idProdutos` int NOT NULL AUTO_INCREMENT,
  `codigo` varchar(60) NULL,
  `descricao` varchar(200) NULL,
  `descricaoLonga` longtext NULL,
  `valor` decimal(19,4) NULL,
  `estoque` decimal(20,10) NULL,
  `qrCode` varchar(50) NULL,
  `linkLoja` varchar(200) NULL,
  `info1` longtext NULL,
  `info2` longtext NULL,
  `visu` int NULL,
  `click1` int NULL,
  `click2` int NULL,
  `idTipoProduto` int NULL,
  `dataValidade` datetime NULL,
  `dataCad` datetime NULL,
  `inativo` tinyint(1) NOT NULL,
  `idAnunciantes` int NOT NULL,
  `valorAntigo` decimal(19,4) NULL,
  `aprovado` tinyint(1) NOT NULL,
  `dataAprovado` datetime NULL,
  `idu` varchar(50) NULL,
  `cliApp` tinyint(1) NOT NULL DEFAULT 1,
  `admApp` tinyint(1) NOT NULL DEFAULT 1,
  `abaterEstoque` tinyint(1) NOT NULL,
  PRIMARY KEY (`idProdutos`)
);

CREATE TABLE `ItensCarrinho` (
  `idItensCarrinho` int NOT NULL AUTO_INCREMENT,
  `idProdutos` int NOT NULL,
  `codigo` varchar(60) NULL,
  `descricao` varchar(200) NULL,
  `valor` decimal(19,4) NULL,
  `quantidade` decimal(20,10) NULL,
  `valorAntigo` decimal(19,4) NULL,
  `idCarrinhos` int NOT NULL,
  `dataIncluido` datetime NULL,
  `dataAtualizado` datetime NULL,
  PRIMARY KEY (`idItensCarrinho`)
);

CREATE TABLE `ProdutosImg` (
  `idProdutosImg` int NOT NULL AUTO_INCREMENT,
  `idProdutos` int NULL,
  `iduProduto` varchar(50) NULL,
  `path` varchar(200) NULL,
  `idu` varchar(50) NULL,
  PRIMARY KEY (`idProdutosImg`)
);

CREATE TABLE `AlteracoesEspaco` (
  `idAlteracoesEspaco` int NOT NULL AUTO_INCREMENT,
  `dataEspacoAtual` datetime NULL,
  `espacoAtual` decimal(20,10) NULL,
  `idProfissionais` int NOT NULL,
  PRIMARY KEY (`idAlteracoesEspaco`)
);

CREATE TABLE `Clicks` (
  `idClicks` int NOT NULL AUTO_INCREMENT,
  `idClientes` int NULL,
  `idProfissionais` int NULL,
  `dataClick` datetime NULL,
  `idProdutos` int NULL,
  `idAnunciantes` int NULL,
  PRIMARY KEY (`idClicks`)
);

CREATE TABLE `Clientes` (
  `idClientes` int NOT NULL AUTO_INCREMENT,
  `dataCad` datetime(6) NULL,
  `usuario` varchar(200) NULL,
  `email` varchar(200) NULL,
  `telefone` varchar(200) NULL,
  `senhaAcesso` varchar(50) NULL,
  `idProfissionais` int NULL,
  `idPessoa` int NULL,
  `bloqueio` tinyint(1) NOT NULL,
  `motivoBloqueio` longtext NULL,
  PRIMARY KEY (`idClientes`)
);

CREATE TABLE `ClientesDispositivos` (
  `idClientesDispositivos` int NOT NULL AUTO_INCREMENT,
  `idClientes` int NULL,
  `token` varchar(300) NULL,
  `dataToken` datetime NULL,
  `inativa` tinyint(1) NOT NULL,
  `info1` varchar(50) NULL,
  `info2` varchar(50) NULL,
  `info3` varchar(50) NULL,
  PRIMARY KEY (`idClientesDispositivos`)
);

CREATE TABLE `ClientesProfissionais` (
  `idClientesProfissionais` int NOT NULL AUTO_INCREMENT,
  `idClientes` int NOT NULL,
  `idProfissionais` int NOT NULL,
  `idPessoaProf` int NULL,
  PRIMARY KEY (`idClientesProfissionais`)
);

CREATE TABLE `FeedBack` (
  `idFeedBack` int NOT NULL AUTO_INCREMENT,
  `idProfissionais` int NULL,
  `idClientes` int NULL,
  `idAnunciantes` int NULL,
  `assunto` varchar(200) NULL,
  `mensagem` longtext NULL,
  `resposta` varchar(200) NULL,
  `resolvido` tinyint(1) NOT NULL,
  `dataFeedBack` datetime NULL,
  `profissional` varchar(200) NULL,
  `cliente` varchar(200) NULL,
  `anunciante` varchar(200) NULL,
  PRIMARY KEY (`idFeedBack`)
);

CREATE TABLE `HistPlanos` (
  `idHistPlanos` int NOT NULL AUTO_INCREMENT,
  `dataTransacao` datetime(6) NULL,
  `valor` decimal(19,4) NULL,
  `idProfissionais` int NULL,
  `idPlanos` int NULL,
  `info1` varchar(200) NULL,
  `info2` varchar(200) NULL,
  `info3` varchar(200) NULL,
  `info4` varchar(200) NULL,
  `serializeObj` longtext NULL,
  `ok` tinyint(1) NOT NULL,
  `dataExpiraPlano` datetime NULL,
  `tokenDispositivo` varchar(200) NULL,
  `precoIos` decimal(19,4) NOT NULL,
  `precoAndroid` decimal(19,4) NOT NULL,
  `precoPagSeguro` decimal(19,4) NOT NULL,
  `precoGenerico` decimal(19,4) NOT NULL,
  `idProdIos` varchar(200) NULL,
  `idProdAndroid` varchar(200) NULL,
  `idProdPagSeguro` varchar(200) NULL,
  `idProdGenerico` varchar(200) NULL,
  `produto` tinyint(1) NULL,
  PRIMARY KEY (`idHistPlanos`)
);

CREATE TABLE `Profissionais` (
  `idProfissionais` int NOT NULL AUTO_INCREMENT,
  `dataCad` datetime NULL,
  `nome` varchar(200) NULL,
  `telefone` varchar(200) NULL,
  `email` varchar(200) NOT NULL,
  `token` varchar(50) NOT NULL,
  `senhaAcesso` varchar(50) NULL,
  `bloqueado` tinyint(1) NOT NULL,
  `motivoBloqueio` longtext NULL,
  `stringConexaoBanco` longtext NULL,
  `corFonte` varchar(50) NULL,
  `corFundo` varchar(50) NULL,
  `nomeFonte` varchar(200) NULL,
  `biografia` longtext NULL,
  `instagram` varchar(200) NULL,
  `facebook` varchar(200) NULL,
  `telefone1` varchar(200) NULL,
  `telefone2` varchar(200) NULL,
  `idPessoa` int NULL,
  `corFonteMenu` varchar(50) NULL,
  `corFundoMenu` varchar(50) NULL,
  `logradouro` varchar(60) NULL,
  `complemento` varchar(60) NULL,
  `numero` varchar(60) NULL,
  `bairro` varchar(60) NULL,
  `codigoMunicipio` varchar(7) NULL,
  `cep` varchar(50) NULL,
  `appMh` tinyint(1) NOT NULL,
  `corSite` varchar(50) NULL,
  `codigoId` varchar(50) NULL,
  `idPlanos` int NULL,
  `push1` tinyint(1) NOT NULL,
  `push2` tinyint(1) NOT NULL,
  `push3` tinyint(1) NOT NULL,
  `push4` tinyint(1) NOT NULL,
  `push5` tinyint(1) NOT NULL,
  `msgPush1` varchar(200) NULL,
  `msgPush2` varchar(200) NULL,
  `msgPush3` varchar(200) NULL,
  `msgPush4` varchar(200) NULL,
  `msgPush5` varchar(200) NULL,
  `espacoAtual` decimal(30,10) NULL,
  `dataEspacoAtual` datetime NULL,
  `validarEspacoAtual` tinyint(1) NOT NULL DEFAULT 1,
  `espacoOcupado` decimal(30,10) NULL,
  `alertarEspacoPercentual` int NOT NULL DEFAULT 10,
  `msgPush6` varchar(200) NULL,
  `push6` tinyint(1) NOT NULL,
  `msgPush7` varchar(200) NULL,
  `push7` tinyint(1) NOT NULL,
  `loginWeb` int NOT NULL,
  `espacoInfo` decimal(20,10) NOT NULL,
  `clientesInfo` int NOT NULL,
  `DispClientesInfo` int NOT NULL,
  `DispProfsInfo` int NOT NULL,
  `ProjsInfo` int NOT NULL,
  `PortsInfo` int NOT NULL,
  `ObrasInfo` int NOT NULL,
  `uf` varchar(2) NULL,
  `dataUltAtu` datetime NULL,
  `espacoStrInfo` varchar(200) NULL,
  `tempoDemo` int NOT NULL,
  `dataExpiraPlano` datetime NULL,
  `idHistPlanos` int NULL,
  `removido` tinyint(1) NOT NULL,
  `motivoRemovido` longtext NULL,
  `dataRemovido` datetime NULL,
  PRIMARY KEY (`idProfissionais`)
);

CREATE TABLE `LogErros` (
  `idLogErros` int NOT NULL AUTO_INCREMENT,
  `dataErro` datetime NOT NULL,
  `erro` text NULL,
  `detalhes` text NULL,
  `uri` text NULL,
  `stackTrace` text NULL,
  `requestHost` text NULL,
  `hostName` text NULL,
  `tratado` tinyint(1) NOT NULL,
  `origem` varchar(50) NULL,
  `idProfissionais` int NULL,
  `usuario` varchar(200) NULL,
  `plataforma` varchar(50) NULL,
  PRIMARY KEY (`idLogErros`)
);

CREATE TABLE `Notificacoes` (
  `idNotificacoes` int NOT NULL AUTO_INCREMENT,
  `dataNotificacao` datetime NULL,
  `tipo` varchar(200) NULL,
  `mensagem` longtext NULL,
  `idProfissionais` int NULL,
  `ok` tinyint(1) NOT NULL DEFAULT 1,
  `erro` longtext NULL,
  `titulo` longtext NULL,
  `destino` varchar(50) NULL,
  `clienteErro` tinyint(1) NOT NULL,
  PRIMARY KEY (`idNotificacoes`)
);

CREATE TABLE `ProfissionaisDispositivos` (
  `idProfissionaisDispositivos` int NOT NULL AUTO_INCREMENT,
  `idProfissionais` int NULL,
  `token` varchar(300) NULL,
  `dataToken` datetime NULL,
  `inativa` tinyint(1) NOT NULL,
  `info1` varchar(50) NULL,
  `info2` varchar(50) NULL,
  `info3` varchar(50) NULL,
  PRIMARY KEY (`idProfissionaisDispositivos`)
);

CREATE TABLE `NotificacoesDestinatarios` (
  `idNotificacoesDestinatarios` int NOT NULL AUTO_INCREMENT,
  `idClientesDispositivos` int NULL,
  `idProfissionaisDispositivos` int NULL,
  `token` varchar(200) NULL,
  `ok` tinyint(1) NOT NULL DEFAULT 1,
  `erro` varchar(200) NULL,
  `idNotificacoes` int NOT NULL,
  PRIMARY KEY (`idNotificacoesDestinatarios`)
);

-- Seed rows the jobs start from: the states and cities the signup and the marketplace look up.
INSERT INTO `UF` (`codigoUF`, `nome`, `codigoPais`, `codigo`) VALUES ('SE', 'Sergipe', '1058', '28'), ('SP', 'São Paulo', '1058', '35');
INSERT INTO `Municipios` (`codigoMunicipio`, `nome`, `codigoUF`) VALUES ('2800308', 'Aracaju', 'SE'), ('2804805', 'Nossa Senhora do Socorro', 'SE'), ('3550308', 'São Paulo', 'SP');
